/*
 * Holds one shared instance that carries a repository and a current diagram set by callers. It
 * offers two helpers: one hides the icon of every object on that diagram, and one turns a road
 * surface name plus a friction value into a condition label. curdiagram must be assigned before
 * changeToNativeDrawing is called.
 */
using EA;

namespace SelleTra.Functions.Functionallity
{
    public class Functionality
    {

        private static readonly Functionality instance = new Functionality();
        public EA.Repository repository { get; set; }
        public EA.Diagram curdiagram { get; set; }

        private Functionality()
        {
            
        }

        // Explicit static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static Functionality()
        {
        }

        /// <summary>
        /// Every caller gets this same object, so repository and curdiagram set by one caller are
        /// seen by all others.
        /// </summary>
        public static Functionality Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Sets the HideIcon style to 1 on each diagram object and calls Update on each one, so
        /// every object's change is written back to the repository on its own.
        /// </summary>
        public void changeToNativeDrawing()
        {
            foreach (DiagramObject diagramObject in curdiagram.DiagramObjects)
            {
                diagramObject.SetStyleEx("HideIcon", "1");
                diagramObject.Update();
            }
            
        }
        /// <summary>
        /// Thresholds are strict: asphalt counts as dry above 0.8, gravel above 0.6, and snow
        /// rather than ice above 0.1. Example: (0.8, "RoadAsphalt") gives "RoadAsphaltWet", (0.65,
        /// "RoadGravel") gives "RoadGravelDry", and (0.1, "RoadSnowIce") gives "RoadIce". Any
        /// unlisted road type gives "Road" whatever the friction.
        /// </summary>
        public string checkRoadType(double frictionValue, string roadType)
        {
            var r = "Dry";

            switch(roadType)
            {
                case "RoadAsphalt":
                    {
                        if(frictionValue > 0.8)
                        {
                            r = roadType + "Dry";                            
                        }
                        else
                        {
                            r = roadType + "Wet";
                        }
                        break;
                    }
                case "RoadGravel":
                    {
                        if (frictionValue > 0.6)
                        {
                            r = roadType + "Dry";
                        }
                        else
                        {
                            r = roadType + "Wet";
                        }
                        break;
                    }
                case "RoadSnowIce":
                    {
                        if (frictionValue > 0.1)
                        {
                            r = "RoadSnow";
                        }
                        else
                        {
                            r = "RoadIce";
                        }
                        break;
                    }

                default:
                    {
                        r = "Road";
                        break;
                    }
            }
            return r;
        }
    }
}
