/*
 * Declares string identifiers for properties shared by diagram elements, all under the
 * "$property.common." prefix. They run from naming and authoring data through link ends,
 * cardinalities, qualifiers, roles and stereotypes to send and receive times and constraints.
 */
using Elrevia.Together.OpenAPI3.Core.Editing.PropertyEditors;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Properties
{
    public struct CommonProperties
    {
        /// <summary>
        /// NAME_RO is a separate identifier from NAME that differs only by the _ro suffix in its
        /// value.
        /// </summary>
        public const string NAME                 = "$property.common.name";
        public const string NAME_RO              = "$property.common.name_ro";
        public const string FOREGROUNDCOLOR      = "$property.common.foregroundcolor";
        public const string BACKGROUNDCOLOR      = "$property.common.backgroundcolor";
        public const string AUTHOR               = "$property.common.author";
        public const string SINCE                = "$property.common.since";
        public const string VERSION              = "$property.common.version";
        public const string ALIAS                = "$property.common.alias";
        public const string NAMESPACE            = "$property.common.namespace";
        public const string PACKAGE              = "$property.common.package";
        public const string DIAGRAM_STEREOTYPE   = "$property.common.diagram_stereotype";
        public const string DIAGRAM_TYPE         = "$property.common.diagram_type";
        /// <summary>
        /// CLIENT and SUPPLIER name the two ends. The client_ and supplier_ identifiers below form
        /// matching triples of cardinality, qualifier and role.
        /// </summary>
        public const string CLIENT               = "$property.common.client";
        public const string SUPPLIER             = "$property.common.supplier";
        public const string LABEL                = "$property.common.label";
        public const string CLIENT_CARDINALITY   = "$property.common.client_cardinality";
        public const string CLIENT_QUALIFIER     = "$property.common.client_qualifier";
        public const string CLIENT_ROLE          = "$property.common.client_role";
        public const string SUPPLIER_CARDINALITY = "$property.common.supplier_cardinality";
        public const string SUPPLIER_QUALIFIER   = "$property.common.supplier_qualifier";
        public const string SUPPLIER_ROLE        = "$property.common.supplier_role";
        /// <summary>
        /// This value differs from DiagramActionGroup.LINK_TYPE, which has another prefix; sharing
        /// a constant name does not make the strings equal.
        /// </summary>
        public const string LINK_TYPE            = "$property.common.link_type";
        public const string DIRECTED             = "$property.common.directed";
        public const string ASSOCIATED_CLASS     = "$property.common.associated_class";
        /// <summary>
        /// STEREOTYPE, DIAGRAM_STEREOTYPE and LINK_STEREOTYPE are three separate identifiers with
        /// distinct values.
        /// </summary>
        public const string STEREOTYPE           = "$property.common.stereotype";
        public const string EXPLANATION          = "$property.common.explanation";
        public const string LINK_STEREOTYPE      = "$property.common.link_stereotype";
        public const string SEND_TIME            = "$property.common.send_time";
        public const string RECEIVE_TIME         = "$property.common.receive_time";
        public const string CONSTRAINT           = "$property.common.constraint";


    }
}
