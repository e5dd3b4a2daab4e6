using System;
using System.Collections.Generic;

namespace Evmefen.Shared.NodeEditor
{
    /// <summary>
    /// Applied to the backward attributes of a NodeEditor (Node that contains other Nodes).
    /// </summary>
    /// <example>
    /// [NodeEditorIncoming()]
    /// public List<ReportTemplateEditType> ReportTemplateEditTypes { get; set; }  
    /// </example>
    [AttributeUsage(AttributeTargets.Property)]
    public class NodeEditorIncomingAttribute : Attribute
    {
        /// <summary>
        /// Creates a new NodeEditorIncomingAttribute without type-constraints.
        /// This means every backward link will be assigned to the declared property.
        /// </summary>
        /// <example>
        /// [NodeEditorIncoming()]
        /// public List<ReportTemplateEditType> ReportTemplateEditTypes { get; set; }  
        /// </example>
        public NodeEditorIncomingAttribute()
        {
            // Always created empty, so IncludeTypes is non-null after either constructor. An empty
            // list means no type filter is applied.
            IncludeTypes = new List<Type>();
        }

        /// <summary>
        /// Creates a new NodeEditorIncomingAttribute with type-constraints.
        /// This means List<T> the declared property with only the T-types
        /// gets filled, given that the backwards edge belongs to its parent.
        /// </summary>
        /// <example>
        /// [NodeEditorIncoming(typeof(MLCSimple), typeof(MLCFunctional), typeof(MLCComplex))]
        /// public List<MLCLevel> MLCLevels { get; set; }
        /// </example>
        public NodeEditorIncomingAttribute(params Type[] types) : this()
        {
            // The list already exists from this(), so AddRange can append. Passing no types gives
            // the same result as the parameterless constructor. Duplicate types are kept, and a
            // null array makes AddRange throw ArgumentNullException.
            IncludeTypes.AddRange(types);
        }

        /// <summary>
        /// A List of types this object can be. If this List is empty
        /// no further filter gets applied and every assignable node will be listed. 
        /// </summary>
        public List<Type> IncludeTypes { get; set; }
    }
}
