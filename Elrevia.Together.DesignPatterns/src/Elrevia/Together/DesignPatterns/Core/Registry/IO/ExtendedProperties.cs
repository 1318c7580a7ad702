namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Threading;

	public class ExtendedProperties: Hashtable 
	{
		/// <summary>
		/// Shared by all instances and built on the first GetEntityCode call; maps entity names,
		/// without the &amp; and ;, to character codes.
		/// </summary>
		private static Hashtable m_objSystemCharTable;
		private string m_sFileName;
		private bool m_bIsLoadExecuted = false;

		public ExtendedProperties( string sFileName) : base()
		{
			m_sFileName = sFileName;
		}

		/// <summary>
		/// Prefers a culture-specific file over the plain one: with base name Patterns and a
		/// current culture whose two-letter code is de, it tries Patterns.de.properties, then
		/// Patterns.properties, and returns null if neither exists.
		/// </summary>
		private string GetPropertyFile()
		{
			CultureInfo objLocalCulture = Thread.CurrentThread.CurrentCulture;
			string sLanguageCode = objLocalCulture.TwoLetterISOLanguageName;
			string sLocalFileName = m_sFileName + ".properties";
			string sLanguageFileName = m_sFileName + "." 
				+ sLanguageCode + ".properties";
			if( File.Exists( sLanguageFileName ) )
				return sLanguageFileName;
			if( File.Exists( sLocalFileName ) )
				return sLocalFileName;
			else 
				return null;
		}
		   
		public override bool ContainsValue(Object value)
		{
			if( !m_bIsLoadExecuted )
				LoadProperties(); 
			return base.ContainsValue(value);
		} 

		public override bool Contains(Object key)
		{		
			if( !m_bIsLoadExecuted )
				LoadProperties(); 
			return base.Contains(key);
		}
		   
		public override bool ContainsKey(Object key)
		{
			if( !m_bIsLoadExecuted )
				LoadProperties();
			return base.ContainsKey(key);
		}   
 
		public override Object this[Object key]
		{ 
			get
			{
				if( !m_bIsLoadExecuted )
					LoadProperties();
				return base[key];
			}
			// Writing does not trigger the load, so a key set before the first lookup is
			// overwritten if the file later defines the same key.
			set
			{
				base[key] = value;
			}
		}

		private bool LoadProperties()
		{
			// Flagged before reading so that a missing or unreadable file is not retried on later
			// lookups.
			this.m_bIsLoadExecuted = true;
			try 
			{
				string sPropertyFile = this.GetPropertyFile();
				if( sPropertyFile == null ) 
				{
					return false;
				}
				StreamReader objReader 
					= new StreamReader( sPropertyFile );
				string s = null;
				while(true)
				{
					s = objReader.ReadLine();
					if( s == null ) 
					{
						break;
					}
					// search equal
					int n = s.IndexOf("=");
					// Splits at the first '=' only, so values may contain '='; lines without '='
					// or starting with '=' are skipped.
					if( n > 0)
					{
						string sKey = s.Substring(0, n).Trim();
						string sValue = s.Substring(n + 1).Trim();
						
						// A trailing backslash continues the value: the backslash is dropped and
						// the next line is appended with only its trailing whitespace trimmed, so
						// 'a=b\' followed by '  c' gives the value 'b  c'. At end of file the last
						// backslash stays in the value.
						if( sValue.EndsWith( "\\" ) )
						{
							// multi line
							do
							{
								s = objReader.ReadLine();
								if( s == null )
								{
									break;
								}
								sValue = sValue.Substring( 0,
									sValue.Length - 1 )
									+ s.TrimEnd( new char[ 0 ] );
							}
							while( sValue.EndsWith( "\\" ) );
						}
						
						sValue = this.DecodeValue( sValue );
						this[ sKey ] = sValue;
					}
				}
				objReader.Close();
			} 
			catch(Exception) 
			{
				// Any read or decode error ends the load early; pairs already stored stay in the
				// table.
				return false;
			}
			return true;
		}

		private string DecodeValue(string sValue)
		{
			char[] arrValue = sValue.ToCharArray();
			StringBuilder objBuilder = new StringBuilder();
			int i= 0;
			while( i < arrValue.Length )
			{
				char c = arrValue[ i ];
				++ i;
				if( '\\'.Equals( c ) && ( i + 4< arrValue.Length ) )
				{
					char c0 = arrValue[ i ];
					char c1 = arrValue[ i + 1 ];
					char c2 = arrValue[ i + 2 ];
					char c3 = arrValue[ i + 3 ];
					char c4 = arrValue[ i + 4 ];
					if( 'u'.Equals( c0 ) &&
						IsHexDigit( c1 ) &&
						IsHexDigit( c2 ) &&
						IsHexDigit( c3 ) &&
						IsHexDigit( c4 ) )
					{
						string sHex = sValue.Substring( i + 1, 4 );
						int nSymbolCode = Int32.Parse
							(sHex, NumberStyles.HexNumber);
						objBuilder.Append( ( char )nSymbolCode );
						// Skips the 'u' and the four digits; i already points past the backslash.
						i += 5;
						continue;
					}
				}
				
				// Test for alternative representation of symbol
				if( '&'.Equals( c ) )
				{
					int nEnd= 0;
					// Looks for ';' within the five characters after '&', which allows names of up
					// to four characters such as 'quot' or '#x1F'.
					for( int j= i; ( j< arrValue.Length )&&
						( j- i< 5 ); j++ )
					{
						if( ';'.Equals( arrValue[ j ] ) )
						{
							nEnd= j;
							break;
						}
					}
					// nEnd stays 0 when no ';' is found; a real ';' sits at index i or later, and
					// i is at least 1 here, so 0 cannot be a hit.
					if( nEnd> 0 )
					{
						string sEntity= sValue.Substring(i, nEnd- i );
						int nSymbolCode = this.GetEntityCode(sEntity);
						// An unknown name leaves the '&' as a literal character and scanning
						// resumes right after it.
						if( nSymbolCode >= 0 )
						{
							objBuilder.Append( ( char )nSymbolCode );
							i = nEnd + 1;
							continue;
						}
					}
				}
				
				objBuilder.Append( c );
			}
		   return objBuilder.ToString();
		}

		private bool IsHexDigit(char c)
		{
			return Char.IsDigit(c) ||
				'a'.Equals( c ) ||
				'b'.Equals( c ) ||
				'c'.Equals( c ) ||
				'd'.Equals( c ) ||
				'e'.Equals( c ) ||
				'f'.Equals( c ) ||
				( 'A' <= c && c <= 'F' );
		}

		/// <summary>
		/// Returns the code only for an exact, case-sensitive name match, otherwise -1, so '#xA' is
		/// recognized while '#x0A' and 'LT' are not.
		/// </summary>
		private int GetEntityCode(string sEntity)
		{
			if( null == m_objSystemCharTable )
			{
				m_objSystemCharTable = new Hashtable();
				m_objSystemCharTable[ "#x0" ] = 0x0; 
				m_objSystemCharTable[ "#x1" ] = 0x1; 
				m_objSystemCharTable[ "#x2" ] = 0x2; 
				m_objSystemCharTable[ "#x3" ] = 0x3; 
				m_objSystemCharTable[ "#x4" ] = 0x4; 
				m_objSystemCharTable[ "#x5" ] = 0x5; 
				m_objSystemCharTable[ "#x6" ] = 0x6; 
				m_objSystemCharTable[ "#x7" ] = 0x7; 
				m_objSystemCharTable[ "#x8" ] = 0x8; 
				m_objSystemCharTable[ "#xA" ] = 0xA; 
				m_objSystemCharTable[ "#xB" ] = 0xB; 
				m_objSystemCharTable[ "#xC" ] = 0xC; 
				m_objSystemCharTable[ "#xD" ] = 0xD; 
				m_objSystemCharTable[ "#xE" ] = 0xE; 
				m_objSystemCharTable[ "#xF" ] = 0xF; 
				m_objSystemCharTable[ "#x11" ] = 0x11; 
				m_objSystemCharTable[ "#x12" ] = 0x12; 
				m_objSystemCharTable[ "#x13" ] = 0x13; 
				m_objSystemCharTable[ "#x14" ] = 0x14; 
				m_objSystemCharTable[ "#x15" ] = 0x15; 
				m_objSystemCharTable[ "#x16" ] = 0x16; 
				m_objSystemCharTable[ "#x17" ] = 0x17; 
				m_objSystemCharTable[ "#x18" ] = 0x18; 
				m_objSystemCharTable[ "#x19" ] = 0x19; 
				m_objSystemCharTable[ "#x1A" ] = 0x1A; 
				m_objSystemCharTable[ "#x1B" ] = 0x1B; 
				m_objSystemCharTable[ "#x1C" ] = 0x1C; 
				m_objSystemCharTable[ "#x1D" ] = 0x1D; 
				m_objSystemCharTable[ "#x1E" ] = 0x1E; 
				m_objSystemCharTable[ "#x1F" ] = 0x1F;
				m_objSystemCharTable[ "lt" ] = ( int )'<';
				m_objSystemCharTable[ "gt" ] = ( int )'>';
				m_objSystemCharTable[ "quot" ] = ( int )'"';
				m_objSystemCharTable[ "amp" ] = ( int )'&';
			}

			if( m_objSystemCharTable.ContainsKey( sEntity ) )
			{
				return ( int )m_objSystemCharTable[ sEntity ];
			}
			return -1;
		}
    }
}
