using System;
using System.Collections.Generic;

namespace Evmefen.Shared.NodeEditor
{
    /// <summary>
    /// Applied to the forward attributes of a NodeEditor (Node that contains other Nodes).
    /// </summary>
    /// <example>
    /// [NodeEditorOutgoing()]
    /// public BasisStrengthTraining BasisStrengthTraining { get; set; }
    /// </example>
    [AttributeUsage(AttributeTargets.Property)]
    public class NodeEditorOutgoingAttribute : Attribute
    {
        /// <summary>
        /// Creates a new NodeEditorOutgoingAttribute without type-constraints.
        /// This means only the declared property gets displayed in the editor.
        /// </summary>
        /// <example>
        /// [NodeEditorOutgoing()]
        /// public BasisStrengthTraining BasisStrengthTraining { get; set; }
        /// </example>
        public NodeEditorOutgoingAttribute()
        {
            // Always created empty, so IncludeTypes is non-null after either constructor. An empty
            // list means no type filter is applied.
            IncludeTypes = new List<Type>();
        }

        /// <summary>
        /// Creates a new NodeEditorOutgoingAttribute with type-constraints.
        /// This means the declared property with all the matching Types get displayed in the editor.
        /// </summary>
        /// <example>
        /// [NodeEditorOutgoing(typeof(BasisStrengthTraining), typeof(HardstyleSchwungtechnik), typeof(EnduranceTime))]
        /// public NodeEditor SetTarget { get; set; }
        /// </example>
        public NodeEditorOutgoingAttribute(params Type[] types) : this()
        {
            // this() runs first and creates the list. An empty types array behaves like the
            // parameterless constructor. Duplicates are kept, and a null array throws
            // ArgumentNullException.
            IncludeTypes.AddRange(types);
        }

        /// <summary>
        /// A List of types this object can be. If this List is empty
        /// no further filter gets applied and every assignable node will be listed. 
        /// </summary>
        public List<Type> IncludeTypes { get; set; }
    }
}
