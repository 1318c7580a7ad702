/*
 * Declares two classes, StringConverter and CommonConstants, that have no members.
 */
namespace Elrevia.Together.XMIExchange.util
{
	public class StringConverter
	{
	}

	public class CommonConstants
	{
	}
}
