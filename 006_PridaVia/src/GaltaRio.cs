/*
 * Reads line-oriented text input where '#' starts a comment, and prints numeric vectors and
 * matrices in fixed-width columns, either to the console or to a StreamWriter. ReadLine and
 * GetWords fetch the next meaningful line from a StreamReader; GetWords also trims it with
 * DeleteWhites and breaks it into words with Split. Each PrintMatrix and PrintVec overload that
 * takes no format uses " {0, 9:F4}", and the overloads taking k and c wrap long rows into lines of
 * k values. sscanf turns a printf-style format into a regex through isBuild and pulls three
 * doubles out of a string.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;

namespace PridaVia {
  public class GaltaRio {

    /// <summary>
    /// Matches from the first '#' to the end of the line, so trailing comments are removed along
    /// with everything after them.
    /// </summary>
    static Regex commentString = new Regex("#.*$");
    static Regex whiteSpaces   = new Regex(@"\s+");
    static Regex whiteLine     = new Regex(@"^\s*$");
    static Regex commentLine   = new Regex(@"^\s*#.*$");
    static Regex headWhiteSpaces = new Regex(@"^\s+");
    static Regex tailWhiteSpaces = new Regex(@"\s+$");

    /// <summary>
    /// With the constructor private, only the static members are usable from outside.
    /// </summary>
    private GaltaRio() { }
    /// <summary>
    /// Skips lines that hold only a comment and returns the first other line with any trailing
    /// comment removed; at end of input it throws if RequireData is true and otherwise returns
    /// null.
    /// </summary>
    public static string ReadLine( StreamReader sr, bool RequireData) {
      string line;
      while( true) {
	line = sr.ReadLine();
	if( line == null) {
	  if( RequireData)
	    throw new Exception( "End of file was encountered.");
	  else return null;
	}
	// A zero-length line comes back as "" instead of being skipped, so callers can detect blank
	// lines; GetWords skips them instead.
	if( line.Length == 0)
	  break;
	if( commentLine.IsMatch( line))
	  continue;
	// Comment-only lines were already skipped above, so this branch strips a comment that follows
	// data; a line of spaces only is returned unchanged.
	if( line[0] != '#') {
	  line = commentString.Replace(line, "");
	  break;
	}
      }//end of while
      return line;
    }
    public static string ReadLine( StreamReader sr) { return ReadLine( sr, false); }
    public static string DeleteWhites( string line) {
      string result;
      result = headWhiteSpaces.Replace( line, "");
      result = tailWhiteSpaces.Replace( result, "");
      return result;
    }
    /// <summary>
    /// Unlike ReadLine, end of input always throws here, and blank lines are skipped.
    /// </summary>
    public static string[] GetWords( StreamReader sr) {
      string line;
      while( true) {
	line = sr.ReadLine();
	if( line == null)
	  throw new Exception( "End of file was encountered.");
	if( line.Length == 0)
	  continue;
	if( commentLine.IsMatch( line))
	  continue;
	line = DeleteWhites(commentString.Replace(line, ""));
	break;
      }//end of while
      // A line of spaces only is not skipped above, trims to "", and makes Split return null.
      string [] words = Split( line);
      return words;
    }
    public static String[] Split( String line) {
      String [] words;
      // Trimming first keeps Regex.Split from producing empty strings at the ends, e.g. " 1  2 "
      // becomes "1 2" and then {"1","2"}.
      String copy = DeleteWhites( line);
      if( copy.Length == 0)
        return null;
      else {
        words = whiteSpaces.Split( copy);
        return words;
      }
    }
    public static bool IsWhiteLine( string line ) {
      return whiteLine.IsMatch( line );
    }

    public static void PrintMatrix( int m, int n, double [,] a, String format) {
      int i, j;
      for( i = 0; i < m; ++i) {
        Console.Write("   ");
        for( j = 0; j < n; ++j) {
          Console.Write( format, a[i,j]);
        }
        Console.WriteLine("");
      }
    } //end of PrintMatrix
    /// <summary>
    /// Each row starts with " c " and is wrapped after every k values, with continuation lines
    /// indented by three spaces.
    /// </summary>
    public static void PrintMatrix( int m, int n, int k, char c, double [,] a, String format) {
      int i, j, jk;
      for( i = 0; i < m; ++i) {
        j = 0;
        Console.Write(" " + c + " ");
        // k must be at least 1; otherwise jk never passes j and the loop does not end.
        while( j < n) {
          // For n=7 and k=3 the chunks cover columns 0-2, 3-5 and 6, so a row takes three lines.
          jk = Math.Min(n, j + k);
          for( int jj = j; jj < jk; ++jj) {
            Console.Write( format, a[i,jj]);
         }
         Console.WriteLine("");
         if( jk >= n)
           break;
         else Console.Write("   ");
          j = jk;
        }
      }
    } //enf of PrintMatrix
    public static void PrintMatrix( int m, int n, double [,] a) { 
      int i, j;
      for( i = 0; i < m; ++i) {
 Console.Write("   ");
        for( j = 0; j < n; ++j) {
      // Each value is written as a space plus a right-aligned field 9 wide with four decimals,
      // e.g. 3.14159 becomes "    3.1416".
      Console.Write( " {0, 9:F4}", a[i,j]);
        }
   Console.WriteLine("");
      }
    } //enf of PrintMatrix
    public static void PrintMatrix( int m, int n, int k, char c, double [,] a) {
      PrintMatrix( m, n, k, c, a, " {0, 9:F4}");
    } //end of PrintMatrix

    public static void PrintVec( int n, Double [] v, String format) {
      Console.Write("   ");
      for( int i = 0; i < n; ++i) Console.Write( format, v[i]);
      Console.WriteLine("");
    } //end of PrintVec
    public static void PrintVec( int n, Double [] v) { PrintVec( n, v, " {0, 9:F4}");}
    /// <summary>
    /// Wraps the vector the same way the k,c PrintMatrix overload wraps one row, and likewise needs
    /// k of at least 1.
    /// </summary>
    public static void PrintVec( int n, int k, char c, Double [] v, String format) {
      int i = 0;
      Console.Write(" " + c + " ");
      while( i < n) {
        int j = Math.Min(n, i + k);
        for( int ii = i; ii < j; ++ii) {
          Console.Write( format, v[ii]);
        }
        Console.WriteLine("");
        if( j >= n)
          break;
        else Console.Write("   ");
        i = j;
      }
    }
    public static void PrintVec( int n, int k, char c, Double [] v) { PrintVec( n, k, c, v, " {0, 9:F4}");}

    //===============================================
    public static void PrintMatrix( int m, int n, double [,] a, String format, StreamWriter sw) {
      // Same layout as the console overload, written to sw, which is neither flushed nor closed
      // here.
      int i, j;
      for( i = 0; i < m; ++i) {
        sw.Write("   ");
        for( j = 0; j < n; ++j) {
          sw.Write( format, a[i,j]);
        }
        sw.WriteLine("");
      }
    } //end of PrintMatrix
    public static void PrintMatrix( int m, int n, int k, char c, double [,] a, String format, StreamWriter sw) {
      int i, j, jk;
      for( i = 0; i < m; ++i) {
        j = 0;
        sw.Write(" " + c + " ");
        while( j < n) {
          jk = Math.Min(n, j + k);
          for( int jj = j; jj < jk; ++jj) {
            sw.Write( format, a[i,jj]);
         }
         sw.WriteLine("");
         if( jk >= n)
           break;
         else sw.Write("   ");
          j = jk;
        }
      }
    } //enf of PrintMatrix
    public static void PrintMatrix( int m, int n, double [,] a, StreamWriter sw) { 
      int i, j;
      for( i = 0; i < m; ++i) {
        sw.Write("   ");
        for( j = 0; j < n; ++j) {
          sw.Write( " {0, 9:F4}", a[i,j]);
        }
        sw.WriteLine("");
      }
    } //enf of PrintMatrix
    public static void PrintMatrix( int m, int n, int k, char c, double [,] a, StreamWriter sw) {
      PrintMatrix( m, n, k, c, a, " {0, 9:F4}", sw);
    } //end of PrintMatrix

    public static void PrintVec( int n, Double [] v, String format, StreamWriter sw) {
      sw.Write("   ");
      for( int i = 0; i < n; ++i) sw.Write( format, v[i]);
      sw.WriteLine("");
    } //end of PrintVec
    public static void PrintVec( int n, Double [] v, StreamWriter sw) { PrintVec( n, v, " {0, 9:F4}", sw);}
    public static void PrintVec( int n, int k, char c, Double [] v, String format, StreamWriter sw) {
      int i = 0;
      sw.Write(" " + c + " ");
      while( i < n) {
        int j = Math.Min(n, i + k);
        for( int ii = i; ii < j; ++ii) {
          sw.Write( format, v[ii]);
        }
        sw.WriteLine("");
        if( j >= n)
          break;
        else sw.Write("   ");
        i = j;
      }
    }
    public static void PrintVec( int n, int k, char c, Double [] v, StreamWriter sw) { PrintVec( n, k, c, v, " {0, 9:F4}", sw);}


    /// <summary>
    /// Copies fmt into a regex in sb and appends one Type to al for each %s, %d or %f; literal
    /// characters go in unescaped, so characters such as '.' act as regex syntax.
    /// </summary>
    protected static void isBuild( String str, String fmt, ArrayList al, StringBuilder sb) {
      bool FlagFormatting = false;
      for( int i = 0; i < fmt.Length; ++i) {
        if( FlagFormatting) {
          if( fmt[i] == 's') {
            sb.Append(@"(\w+)");
            al.Add( typeof(System.String));
          } else if( fmt[i] == 'd') {
            sb.Append(@"(\d+)");
            al.Add( typeof( System.Int32));
          } else if( fmt[i] == 'f') {
            // Accepts an optional sign, an optional decimal point and an exponent, e.g. "2", "-.5"
            // and "-3e2".
            sb.Append(@"([-+]?[0-9]*\.?[0-9]+(?:[eE][-+]?[0-9]+)?)");
            al.Add( typeof( System.Double));
          } else {
            // Any other conversion letter is kept literally as '%' followed by that letter.
            sb.Append('%');
            sb.Append( fmt[i]);
          }
          FlagFormatting = false;
        } else {
          if( fmt[i] == '%')
            FlagFormatting = true;
          else
            sb.Append( fmt[i]);
        }
      }//end of for
      // The trailing ".*" lets text after the last conversion match anything.
      sb.Append(@".*");
    }//end of isBuild

    /// <summary>
    /// Example: str "x=1.5 y=2 z=-3e2" with fmt "x=%f y=%f z=%f" gives d1=1.5, d2=2 and d3=-300 and
    /// returns 3; fmt needs at least three conversions whose captures parse as doubles, or
    /// Double.Parse throws.
    /// </summary>
    public static int sscanf( String str, String fmt, ref Double d1, ref Double d2, ref Double d3) {
      ArrayList al = new ArrayList();
      StringBuilder sb = new StringBuilder();
      isBuild( str, fmt, al, sb);
      Match m = Regex.Match( str, sb.ToString());
      // On no match the ref arguments are left unchanged and 0 is returned.
      if( m.Success) {
        Type [] t = (Type[])al.ToArray( typeof( System.Type));
        // The %f regex accepts only '.', so the values are parsed with the invariant culture.
        d1 = Double.Parse( m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        d2 = Double.Parse( m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
        d3 = Double.Parse( m.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture);
        // The count includes every %s, %d and %f in fmt, not only the three parsed values.
        return t.Length;
      }
      else return 0;
    }

  }
}
