// Stand-in for Enterprise Architect's automation interface. EA.ObjectType (002_ToolboxCore/src/EA/ObjectType.cs,
// linked in here) carries the attributes that make it type-equivalent to the host's embedded interop type; a
// compiler hides a type so marked from the assemblies that reference it. In this stand-in, which is the
// library itself, its attribute names bind to these plain attributes, and ObjectType stays an ordinary enum.
namespace EA.System.Runtime.InteropServices
{
    internal class GuidAttribute : global::System.Attribute
    {
        public GuidAttribute(string guid) { }
    }

    internal class TypeIdentifierAttribute : global::System.Attribute
    {
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }
}
