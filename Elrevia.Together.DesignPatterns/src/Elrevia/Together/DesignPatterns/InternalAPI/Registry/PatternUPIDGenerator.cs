namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/**
	 * Class defines the method used to generate universal
	 * unique pattern identifiers (UPID).<br>
	 * This class uses a time identifier.<br>
	 * The UPID cannot be guaranteed to be unique if the time
	 * is wrong.<br>
	 */
	public class PatternUPIDGenerator
	{

		public const char UPID_BRACKET_LEFT = '{';
		public const char UPID_BRACKET_RIGHT = '}';
		public const char UPID_DELIMITER = '-';

		private static readonly System.Random s_random = new System.Random();

		// This implementation is not well designed because
		// it can fail at a certain point in time
		// if the clock date time is wrong.

		/**
		 * Method generates a new pattern UPID.<br>
		 * The UPID is built from the current date and time
		 * and a random number.
		 *
		 * @return the generated pattern UPID
		 */
		public static string Generate()
		{
			// Read once so every date and time part below comes from the same instant; separate
			// DateTime.Now reads could straddle a second or minute boundary.
			System.DateTime dt = System.DateTime.Now;

			System.Random random = s_random;

			int intLogonTimeInSeconds = dt.Hour * 3600 +
			  000 + (dt.Minute * 60) + dt.Second; // HOUR * 3600 + MIN * 60 

			// The upper bound is exclusive and equals seconds since midnight, so at 00:00:00 it is
			// 0 and Next returns 0; at 13:05:07 it is 47107, giving 0..47106.
			int intRandom;
			lock (random)
			{
				intRandom = random.Next(intLogonTimeInSeconds);
			}

			string strUPID = "";

			// Parts are not zero-padded, e.g. {2024-3-5-9-7-2-45-1234}, so identifiers do not sort
			// as text by time.
			strUPID += UPID_BRACKET_LEFT;
			strUPID += dt.Year.ToString();
			strUPID += UPID_DELIMITER + dt.Month.ToString();
			strUPID += UPID_DELIMITER + dt.Day.ToString();
			strUPID += UPID_DELIMITER + dt.Hour.ToString();
			strUPID += UPID_DELIMITER + dt.Minute.ToString();
			strUPID += UPID_DELIMITER + dt.Second.ToString();
			strUPID += UPID_DELIMITER + dt.Millisecond.ToString();

			// If the clock is not stepping the chance of getting 
			// the same UPID is very small anyway.
			strUPID += UPID_DELIMITER + intRandom.ToString();
			strUPID += UPID_BRACKET_RIGHT;

			return (strUPID);
		}

	}

}
