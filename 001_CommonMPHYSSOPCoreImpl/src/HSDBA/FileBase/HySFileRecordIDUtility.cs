/*
 * Builds folder and file name IDs from several parts joined by '_'. Each part is first escaped so
 * that it holds only single-byte characters that are legal in file names and no delimiter. An
 * escaped character becomes '%' followed by two hex digits for each of its UTF-8 bytes.
 * CreateIDWildCardPattern puts '*' in place of empty parts to give a pattern for directory
 * searches. SplitIDString cuts an ID back into its escaped parts, and nothing here reverses the
 * escaping.
 */
using System;
using System.Text;
using System.IO;
using System.Linq;

using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase
{
public class HySFileRecordIDUtility
{
	
	public static string CreateIDString(params string[] csIDPartString)
	{
		string[]	csIDPartStringEscaped	= new string[csIDPartString.Length];
		
		for (int index = 0; index < csIDPartString.Length; index++)
		{
			// A null part throws here, unlike in CreateIDWildCardPattern.
			csIDPartStringEscaped[index] = EscapeIDPart(csIDPartString[index]);
		}
		
		return String.Join(ID_DELIMITER.ToString(), csIDPartStringEscaped);
	}
	
	public static string CreateIDStringWithoutEscaping(params string[] csIDPartString)
	{
		// Parts are joined as given, so a part that holds '_' splits into extra pieces in
		// SplitIDString.
		return String.Join(ID_DELIMITER.ToString(), csIDPartString);
	}
	
	public static string CreateIDWildCardPattern(params string[] csIDPartString)
	{
		string[]	csIDPartStringEscaped	= new string[csIDPartString.Length];
		
		for (int index = 0; index < csIDPartString.Length; index++)
		{
			if (!string.IsNullOrEmpty(csIDPartString[index]) )
			{
				csIDPartStringEscaped[index] = EscapeIDPart(csIDPartString[index]);
			}
			else
			{
				// A null or empty part matches any text at that position; for example, ("X", "")
				// gives "X_*".
				csIDPartStringEscaped[index] = WILDCARD_CHAR;
			}
		}
		
		return String.Join(ID_DELIMITER.ToString(), csIDPartStringEscaped);
	}
	
	public static string[] SplitIDString(string csIDString)
	{
		// Gives one piece per part only for IDs built with escaping, because escaped parts never
		// contain '_'.
		return	csIDString.Split( new char[]{ID_DELIMITER} );
	}
	
	
	////-
	// local methods
	////-
	
	// "Escape" ID-Part (UTF8-encoded)
	//   exceptional-characters ... ReservedChar + InvalidFileNameChar + MultiByteChar 
	private static string EscapeIDPart(string csIDPartString)
	{
		StringBuilder csIDPartStringBuilder = new StringBuilder();
		
		byte[]		bArray;	
		
		for (int iIndex = 0; iIndex < csIDPartString.Length; iIndex++)
		{
			char cItem = csIDPartString[iIndex];
			// A char outside the basic plane is a surrogate pair, whose two halves are encoded together.
			string csChar = Char.IsSurrogatePair(csIDPartString, iIndex) ? csIDPartString.Substring(iIndex++, 2) : cItem.ToString();
			// Examples: ' ' gives "%20", '_' gives "%5F", '%' gives "%25" and 'é' gives "%C3%A9".
			// Escaping '%' itself keeps a literal "%41" in the input distinct from an escaped 'A'.
			if (IsReservedChar(cItem, out bArray) || IsInvalidFileNameChar(cItem, out bArray) || IsMultiByteChar(csChar, out bArray))
			{
				foreach (byte bItem in bArray)
				{
					csIDPartStringBuilder.Append(String.Format("{0}{1:X2}", ID_ESCAPE_START_CHAR, bItem));
				}
			}
			else
			{
				// Single-byte characters that pass all three tests are copied unchanged.
				csIDPartStringBuilder.Append(cItem);
			}
				
		}
		
		return csIDPartStringBuilder.ToString();
	}
	
	// check reserved char
	private static bool IsReservedChar(char cTest ,out byte[] bArray)
	{
		bArray = null;
		
		foreach (char cItem in ID_RESERVED_CHARS)
		{
			if (cTest == cItem)
			{
				bArray = m_csIDEncoding.GetBytes( new char[]{cTest} );
				return true;
			}
		}
		
		return false;
	}
	
	// check invalid file-name char
	private static bool IsInvalidFileNameChar(char cTest ,out byte[] bArray)
	{
		bArray = null;
		
		// The invalid set comes from the platform and is fetched again for each character tested.
		char[] cInvalidCharArray = Path.GetInvalidFileNameChars();
		
		foreach (char cItem in cInvalidCharArray)
		{
			if (cTest == cItem)
			{
				bArray = m_csIDEncoding.GetBytes( new char[]{cTest} );
				return true;
			}
		}
		
		return false;
	}
	
	// check MultiByte char
	private static bool IsMultiByteChar(string csTest ,out byte[] bArray)
	{
		byte[] bTmpArray = m_csIDEncoding.GetBytes( csTest );
		
		// More than one UTF-8 byte means the character is outside ASCII.
		if (bTmpArray.Length > 1)
		{
			bArray = bTmpArray;
			return true;
		}

		bArray = null;
		return false;
	}
	
	
	////-
	// constants
	////-
	
	// using UTF-8 encoding
	private static readonly Encoding m_csIDEncoding = Encoding.UTF8;
	
	// ID-connection-string
	private const char ID_DELIMITER = '_';
	
	// escape start char
	private const char ID_ESCAPE_START_CHAR = '%';
	
	// white-space char
	private const char ID_WHITE_SPACE_CHAR = ' ';
	
	// array of reserved chars
	private static readonly char[] ID_RESERVED_CHARS = new char[]{ID_DELIMITER, ID_ESCAPE_START_CHAR, ID_WHITE_SPACE_CHAR};
	
	// wild-card string
	private const string WILDCARD_CHAR = "*";
	
}

}
