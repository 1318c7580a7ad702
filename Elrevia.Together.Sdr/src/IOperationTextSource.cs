/*
 * Supplies the text for an operation body context, an SDA processing event, and the classes
 * referenced from a given namespace.
 */
using System.Collections;
using System.Collections.Generic;

using Elrevia.SCI;
using Elrevia.Together.Sdr.Gsc;

interface IOperationTextSource 
{
    string getText(OperationBodyContext opBodyContext);

	Elrevia.Together.OpenAPI3.SDA.SdaProcessingEvent getSdaProcessingEvent();
    IEnumerable referencedClasses(SciNamespace currSciNamespace);
}
