/*
 * Exposes a parameter's source as a fixed simple value: reads return what GetSource gives, either
 * alone or as a one-element array, and writes are ignored and refused.
 */
namespace Elrevia.Together.DesignPatterns
{
    internal class ReadOnlyValueProvider : ParameterValue
    {
        public ReadOnlyValueProvider(TemplateValue objOwner, string sSource) : base(objOwner, sSource)
        {
        }



        protected override ValueKind DoGetValueType()

        {
            return ValueKind.SimpleValueType;
        }



        protected override object DoGetValue()

        {
            return this.GetSource();
        }



        protected override object[] DoGetValues()

        {
            object[] oRet = new object[1];
            oRet[0] = this.GetSource();
            return oRet;
        }



        /// <summary>
        /// Intentionally empty, so any assigned value is dropped; DoCanSetValue and DoIsReadOnly
        /// tell callers that writes cannot succeed.
        /// </summary>
        protected override void DoSetValue(object objValue)

        {
        }



        protected override bool DoCanSetValue(object objValue)

        {
            return false;
        }



        protected override bool DoIsReadOnly()

        {
            return true;
        }
    }
}
