/*
 * Declares factory overloads that create an IdGenerator with no arguments, from one start id, or
 * from separate white and gray start ids.
 */
using IdGenerator=com.tormera.modules.nlayout.identification.IdGenerator;
using GraphElementId=com.tormera.modules.nlayout.identification.GraphElementId;
using IdentificationFactory=com.tormera.modules.nlayout.identification.IdentificationFactory;

namespace com.tormera.modules.nlayout.identification
{
	public interface IdentificationFactory
	{
		com.tormera.modules.nlayout.identification.IdGenerator createIdGenerator();
		IdGenerator createIdGenerator(GraphElementId startId);
		IdGenerator createIdGenerator(GraphElementId startWhiteId, GraphElementId startGrayId);
	}
}
