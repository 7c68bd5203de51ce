/*
 * Lists the kinds of object in the EA object model, each with a fixed integer code from 0 to 62.
 * The interop attributes make the runtime treat this locally declared enum as equivalent to the
 * type with the same identifier. COM callers exchange only the integer codes, so renumbering or
 * reordering a member would make those codes name the wrong kind of object.
 */
namespace EA
{
    /// <summary>
    /// TypeIdentifier pairs a scope GUID with the type name, and the runtime matches equivalent
    /// embedded types by that pair, so neither string may be edited.
    /// </summary>
    [System.Runtime.InteropServices.Guid("5E1E504C-95C7-4B14-A0F6-70329F70084A")]
    [System.Runtime.InteropServices.TypeIdentifier("64FB2BF4-9EFA-11D2-8307-C45586000000", "EA.ObjectType")]
    public enum ObjectType
    {
        /// <summary>
        /// Zero is the enum's default value, so an uninitialized ObjectType reads as otNone.
        /// </summary>
        otNone = 0,
        otProject = 1,
        otRepository = 2,
        otCollection = 3,
        otElement = 4,
        otPackage = 5,
        otModel = 6,
        otConnector = 7,
        otDiagram = 8,
        otRequirement = 9,
        otScenario = 10,
        otConstraint = 11,
        otTaggedValue = 12,
        otFile = 13,
        otEffort = 14,
        otMetric = 15,
        otIssue = 16,
        otRisk = 17,
        otTest = 18,
        otDiagramObject = 19,
        otDiagramLink = 20,
        otResource = 21,
        otConnectorEnd = 22,
        otAttribute = 23,
        otMethod = 24,
        otParameter = 25,
        otClient = 26,
        otAuthor = 27,
        otDatatype = 28,
        otStereotype = 29,
        otTask = 30,
        otTerm = 31,
        otProjectIssues = 32,
        otAttributeConstraint = 33,
        otAttributeTag = 34,
        otMethodConstraint = 35,
        otMethodTag = 36,
        otConnectorConstraint = 37,
        otConnectorTag = 38,
        otProjectResource = 39,
        otReference = 40,
        otRoleTag = 41,
        otCustomProperty = 42,
        otPartition = 43,
        otTransition = 44,
        otEventProperty = 45,
        otEventProperties = 46,
        otPropertyType = 47,
        otProperties = 48,
        otProperty = 49,
        otSwimlaneDef = 50,
        otSwimlanes = 51,
        otSwimlane = 52,
        otModelWatcher = 53,
        otScenarioStep = 54,
        otScenarioExtension = 55,
        otParamTag = 56,
        otProjectRole = 57,
        otDocumentGenerator = 58,
        otMailInterface = 59,
        otSimulation = 60,
        otTemplateBinding = 61,
        otTemplateParameter = 62
    }
}
