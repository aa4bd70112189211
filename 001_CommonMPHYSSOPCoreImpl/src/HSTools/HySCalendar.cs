/*
 * Converts calendar date-times to and from HySTime values counted in seconds from ORIGIN. Every
 * conversion works in UTC. Times are made by subtracting ORIGIN from a UTC DateTime, and text is
 * made by adding the seconds back onto ORIGIN, so the two directions match for whole seconds.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// 暦：日時と HySTime（1970/01/01 00:00:00 からの秒数）の変換
   /// </summary>
   public static class HySCalendar
   {
      /// <summary>
      /// 文字列の書式
      /// </summary>
      public enum FORMAT
      {
         /// <summary>yyyy-MM-ddTHH:mm:ss</summary>
         ISO,
         /// <summary>yyyy/MM/dd HH:mm:ss</summary>
         lSW_YEAR
      }

      private static readonly DateTime ORIGIN = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

      /// <summary>
      /// 日時から時刻を作る
      /// </summary>
      public static HySTime CreateTime(long lYear, long lMonth, long lDay, int iHour, int iMinute, int iSecond)
      {
         // The long parts are cast to int. Out-of-range values, such as month 13, make the
         // DateTime constructor throw.
         DateTime csDate = new DateTime((int)lYear, (int)lMonth, (int)lDay, iHour, iMinute, iSecond, DateTimeKind.Utc);
         // For example, 2000-01-01 00:00:00 gives 946684800 seconds.
         return new HySTime((csDate - ORIGIN).TotalSeconds);
      }
      /// <summary>
      /// 日時の文字列（yyyy/MM/dd HH:mm:ss など）から時刻を作る（読めなければ null）
      /// </summary>
      public static HySTime CreateTime(string sDate)
      {
         DateTime csDate;
         // A string without a zone is read as UTC, and one with a zone is converted to UTC. This
         // keeps the subtraction from ORIGIN free of the local time zone.
         if (!DateTime.TryParse(sDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out csDate))
         {
            // Unreadable input returns null instead of throwing, so callers must check the result.
            return null;
         }
         return new HySTime((csDate - ORIGIN).TotalSeconds);
      }
      /// <summary>
      /// 現在の日時の時刻を作る
      /// </summary>
      public static HySTime CreateNowTime()
      {
         return new HySTime((DateTime.UtcNow - ORIGIN).TotalSeconds);
      }
      /// <summary>
      /// 時刻を文字列にする
      /// </summary>
      public static HySString GetString(HySTime csTime, FORMAT eFormat)
      {
         return new HySString(ToString(csTime, eFormat));
      }
      /// <summary>
      /// 時刻を文字列にする
      /// </summary>
      public static string ToString(HySTime csTime, FORMAT eFormat)
      {
         // Any FORMAT other than ISO uses the slash form. Fractions of a second are not shown by
         // either format string.
         return ORIGIN.AddSeconds(csTime.TotalSec()).ToString(eFormat == FORMAT.ISO ? "yyyy-MM-ddTHH:mm:ss" : "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
      }
   }
}
