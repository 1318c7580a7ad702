/*
 * Gathers, as public string constants with no behavior, the keys under which model properties and
 * tag values are read and written. Keys come in three spellings: with a '$' prefix, with an '@'
 * prefix, or bare. The prefix is part of the key, so "$description" and "@description" are
 * different entries. Being const, each value is copied into calling code at compile time, so
 * changing one means rebuilding every caller.
 */
using System;
using com.ms.vjsharp.cor;

namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// String keys for model properties and tag values; some constants share a value (PERSISTENT
	/// and PERSISTENCE, COMMENT and EXPLANATION, PRECONDITION and PRE_CONDITIONS), so lookups
	/// through either name match the same property.
	/// </summary>
	public class XMIPropertySet
	{
		/// <summary>
		/// NAME is "$name" and ORIGINAL_NAME is the bare "originalName", so the two never alias.
		/// </summary>
		public const string NAME = "$name";

		public const string ORIGINAL_NAME = "originalName";

		/// <summary>
		/// TRUE is capitalized as "True", so an ordinal, case-sensitive comparison against "true"
		/// does not match it.
		/// </summary>
		public const string TRUE = "True";

		/// <summary>
		/// Here the constant name and its value differ: CLIENT is "Source" and SUPPLIER, below, is
		/// "Destination", so searching for the literal "Client" will not find these keys.
		/// </summary>
		public const string CLIENT = "Source";

		public const string SUPPLIER = "Destination";

		public const string PUBLIC = "$public";

		public const string EXTERN = "Extern";

		public const string READONLY = "ReadOnlyModifier";

		public const string PRIVATE = "$private";

		public const string NAMESPACE = "Namespace";

		public const string PROTECTED = "$protected";

		public const string SHORTCUT = "Shortcut";

		public const string PACKAGE_LOCAL = "$package_local";

		public const string ABSTRACT = "$abstract";

		public const string VISIBILTY = "Visibility";

		public const string STATIC = "Static";

		public const string NATIVE = "$native";

		public const string SYNCHRONIZED = "$synchronized";

		public const string FINAL = "$final";

		public const string SEALED = "Sealed";

		public const string OVERRIDE = "Override";

		public const string CONST = "Const";

		public const string NEW = "New";

		public const string INTERFACE = "$interface";

		public const string STEREOTYPE = "@stereotype";

		public const string FULL_NAME = "$fullName";

		public const string COMMENT = "$explanation";

		public const string ALIAS = "Alias";

		public const string PERSISTENT = "persistent";

		public const string PERSISTENCE = "persistent";

		public const string VOLATILE = "$volatile";

		public const string THROWS = "$throws";

		public const string REFERENCED_ELEMENT = "$referencedElement";

		/// <summary>
		/// TYPE is "TypeName", TAGS_TYPE is "$type" and SHORT_TYPENAME is "$shortType", which makes
		/// three separate keys.
		/// </summary>
		public const string TYPE = "TypeName";

		public const string NUMBER = "@number";

		public const string DESCRIPTION = "@description";

		public const string TAGS_DESCRIPTION = "$description";

		public const string DOCUMENT = "@document";

		public const string AUTHOR = "@author";

		public const string PRIORITY = "@priority";

		public const string DIFFICULTY = "@difficulty";

		public const string TESTCASE = "@testcase";

		public const string CONSTRAINT = "$constraint";

		public const string SEND_TIME = "$send_time";

		public const string RECEIVE_TIME = "$receive_time";

		public const string EXEC_TIME = "ExecutionTime";

		public const string CLIENT_ROLE = "@clientRole";

		public const string SUPPLIER_ROLE = "@supplierRole";

		/// <summary>
		/// MSG_CONDITION, further down, holds the same "$condition", so message conditions and
		/// these conditions are stored under one key.
		/// </summary>
		public const string CONDITION = "$condition";

		public const string HYPERLINK = "@url";

		public const string ALTERNATE_FLOW = "$alternate_flow";

		public const string EXPLANATION = "$explanation";

		public const string NORMAL_FLOW = "$normal_flow";

		public const string PRE_CONDITIONS = "@preconditions";

		public const string POST_CONDITIONS = "@postconditions";

		public const string PRECONDITION = "@preconditions";

		public const string POSTCONDITION = "@postconditions";

		public const string RANK = "$rank";

		public const string INPUT = "Input";

		public const string OUTPUT = "Output";

		public const string TIME = "Time";

		public const string INVARIANTS = "invariants";

		public const string SEMANTICS = "Semantics";

		public const string VERSION = "Version";

		public const string SEE = "@see";

		public const string SINCE = "Since";

		public const string DEPRECATED = "@deprecated";

		public const string ASSOCIATES = "@associates";

		public const string STATE = "$state";

		public const string MULTIPLE_INSTANCE = "$multiple_instance";

		public const string CONCURRENT = "$concurrent";

		public const string ACTIVE = "$active";

		public const string CLIENT_QUALIFIER = "@clientQualifier";

		public const string SUPPLIER_QUALIFIER = "@supplierQualifier";

		public const string LABEL_DIRECTION = "@labelDirection";

		public const string ASSOTIATION_AS_CLASS = "@associationAsClass";

		public const string CLIENT_CARDINALITY = "@clientCardinality";

		public const string SUPPLIER_CARDINALITY = "@supplierCardinality";

		public const string CARDINALITY = "cardinality";

		public const string SYNC_CONDITION = "@syncCondition";

		public const string TAGS_TYPE = "$type";

		public const string GUARD_CONDITION = "$guard_condition";

		public const string ACTION_EXPRESSION = "$action_expression";

		public const string SEND_CLAUSE = "$send_clause";

		public const string EVENT_ARGUMENTS = "$event_arguments";

		public const string EVENT_NAME = "$event_name";

		public const string INITIAL_VALUE = "InitialValue";

		public const string LANGUAGE = "$language";

		public const string TYPE_REFERENCED_ELEMENT = "$typeReferencedElement";

		public const string MEMBER_SIGNATURE = "$memberSignature";

		public const string RETURN_TYPE = "ReturnValue";

		public const string RETURN_TYPENAME = "ReturnTypeName";

		public const string SHORT_TYPENAME = "$shortType";

		/// <summary>
		/// PARAMETER is "Params" and PARAMETERS is "Parameters": two distinct keys despite the
		/// similar names.
		/// </summary>
		public const string PARAMETER = "Params";

		public const string PARAMETERS = "Parameters";

		public const string CONSTRUCTOR = "Constructor";

		public const string DEEP = "$deep";

		public const string LABEL = "@label";

		public const string LINK_TYPE = "@link";

		public const string LINK_TYPE_ASSOCIATION = "association";

		public const string LINK_TYPE_AGGREGATION = "aggregation";

		/// <summary>
		/// The value is "aggregationByValue", not "composition", so compare against this constant
		/// rather than a literal built from its name.
		/// </summary>
		public const string LINK_TYPE_COMPOSITION = "aggregationByValue";

		public const string BACKDIRECTED = "@backDirected";

		public const string DIRECTED = "@directed";

		public const string DIRECTED_DIRECTED = "Directed";

		public const string NOTE_TEXT = "$note_text";

		public const string TEXT_ONLY = "text_only";

		public const string IMPLEMENTS = "Implements";

		public const string EXTENDS = "Extends";

		public const string FILE = "$file";

		public const string ORIENTATION = "$orientation";

		public const string BOUNDS = "bounds";

		public const string USER_SIZE = "UserSize";

		public const string MSG_ARGUMENT = "Arguments";

		public const string MSG_CONDITION = "$condition";

		public const string MSG_ITERATION = "Iteration";

		public const string MSG_RETURN = "Return";

		public const string MSG_DESTRUCTION = "Destruction";

		public const string MSG_CREATION = "Creation";

		public const string MSG_RETURNARROW = "ReturnArrow";

		public const string MSG_NONATOMIC = "NonatomicDelivery";

		public const string MSG_SYNCHRONIZATION = "Synchronization";

		public const string MSG_SEQNUMBER = "SequenceNumber";

		/// <summary>
		/// IMPORTED is "$referenced", which differs from REFERENCED_ELEMENT's "$referencedElement",
		/// so an exact-match lookup keeps the two apart.
		/// </summary>
		public const string IMPORTED = "$referenced";

		/// <summary>
		/// The value is all lower case ("$issubroutine"), so a lookup spelled with mixed case will
		/// not match it.
		/// </summary>
		public const string IS_SUBROUTINE = "$issubroutine";
	}
}
