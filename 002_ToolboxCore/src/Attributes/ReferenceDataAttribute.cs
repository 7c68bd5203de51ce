using System;

namespace Framework.Attributes
{
    /// <summary>
    /// Names the reference data file, relative to the add-in assembly, that a transformation wizard
    /// works with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReferenceDataAttribute : Attribute
    {
        public ReferenceDataAttribute(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
