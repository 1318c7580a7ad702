/*
 * The integral value-type codes under the names the integral operators switch on (the
 * AptDomainType numbering).
 */
namespace com.elrevia.velbero.dataflow.values
{
	public static class AptValueDomain_Fields
	{
		public const int SAPT_I1 = AptDomainType_Fields.I1;
		public const int SAPT_U1 = AptDomainType_Fields.U1;
		public const int SAPT_I2 = AptDomainType_Fields.I2;
		public const int SAPT_U2 = AptDomainType_Fields.U2;
		public const int SAPT_I4 = AptDomainType_Fields.I4;
		public const int SAPT_U4 = AptDomainType_Fields.U4;
		public const int SAPT_I8 = AptDomainType_Fields.I8;
		public const int SAPT_U8 = AptDomainType_Fields.U8;
		public const int SAPT_CHAR = AptDomainType_Fields.CHAR;
	}
}
