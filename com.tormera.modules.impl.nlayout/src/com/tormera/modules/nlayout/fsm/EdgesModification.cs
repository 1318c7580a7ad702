/*
 * A marker interface with no members, for edge modifications in the fsm namespace.
 */
namespace com.tormera.modules.nlayout.fsm
{
	public interface EdgesModification
	{
	}
}
