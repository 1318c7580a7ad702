using System;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
	/// <summary>
	/// This class is used for some algorithm debug needs.
	/// </summary>
	public class SugiyamaDebug
	{
		/// <summary> Use this to show or hide log messages about iterators. </summary>
		public const bool LOG_ITERATORS = false;
		
		public const System.String SUPER_SEPARATOR = "____________________________________________";

		/// <summary>
		/// Methtod for storing log records (can be changed).
		/// </summary>
		/// <param name="info"> Message that must me logged. </param>
		/// <param name="toLogOrNotToLogThatIsTheQuestion"> The message is logged only if this is true. </param>
		public static void  logMe(System.String info, bool toLogOrNotToLogThatIsTheQuestion)
		{
			// The message is printed to standard error only when the flag equals true.
			bool to = true;
			if (toLogOrNotToLogThatIsTheQuestion == to)
				java.lang.System.err.println(info);
		}
		
		/// <summary>
		/// Builds a string of atom repeated amount times; for example ("-", 3) gives "---".
		/// </summary>
		public static System.String getSeparator(System.String atom, int amount)
		{
			// Zero or negative amounts give an empty string instead of a single atom.
			if (amount <= 0)
			{
				return "";
			}

			// The builder starts with one atom, so the loop appends only amount - 1 more.
			System.Text.StringBuilder result = new System.Text.StringBuilder(atom);
			for (int i = 0; i < amount - 1; i++)
			{
				result.Append(atom);
			}
			return result.ToString();
		}
	}
}
