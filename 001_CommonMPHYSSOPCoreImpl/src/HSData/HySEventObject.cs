/*
 * Carries one message between objects: the receiving and sending object IDs, an event number and
 * sub-number, an optional target kind and supplementary ID, and two untyped payloads. The static
 * numbers name the events. Instructions ("CMND_") use 101 to 111 and notices ("NOTICE_") use 201
 * to 211, so an instruction and the notice that answers it sit in separate hundreds. Only the
 * receiver and the event number are set at construction; everything else is filled in through the
 * setters before or after sending. The sender ID, sub-number and kind start at their defaults (0
 * or null) until set.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// イベントクラス（送信先・送信元、イベント番号、付随データ）
   /// </summary>
   [Serializable]
   public class HySEventObject : HySSysEvent
   {
      /// <summary>モデル構築指示</summary>
      public static readonly long CMND_MODEL_CONSTRUCTION = 101;
      /// <summary>計算初期化指示</summary>
      public static readonly long CMND_INITIALIZE_SIMULATION = 102;
      /// <summary>計算開始指示</summary>
      public static readonly long CMND_START_SIMULATION = 103;
      /// <summary>計算一時停止指示</summary>
      public static readonly long CMND_PAUSE_SIMULATION = 104;
      /// <summary>計算再開指示</summary>
      public static readonly long CMND_RESTART_SIMULATION = 105;
      /// <summary>計算中止指示</summary>
      public static readonly long CMND_STOP_SIMULATION = 106;
      /// <summary>計算進捗報告指示</summary>
      public static readonly long CMND_REPORT_SIMU_PROGRESS = 107;

      /// <summary>画面表示指示</summary>
      public static readonly long CMND_DISP_SCREEN = 109;
      /// <summary>表示共通指示</summary>
      public static readonly long CMND_DISPLY_COMMON = 110;
      /// <summary>画面を閉じる指示</summary>
      public static readonly long CMND_CLOSE_SCREEN = 111;
      /// <summary>表示成功通知</summary>
      public static readonly long NOTICE_DISPLY_OK = 209;
      /// <summary>表示失敗通知</summary>
      public static readonly long NOTICE_DISPLY_NG = 210;
      /// <summary>GIS選択通知</summary>
      public static readonly long NOTICE_GIS_OK = 211;
      /// <summary>データベース共通指示</summary>
      public static readonly long CMND_DB_COMMON = 108;

      /// <summary>データベース処理成功通知</summary>
      public static readonly long NOTICE_DB_OK = 207;
      /// <summary>データベース処理失敗通知</summary>
      public static readonly long NOTICE_DB_NG = 208;
      /// <summary>モデル構築成功通知</summary>
      public static readonly long NOTICE_OK_MODEL_CONSTRUCTION = 201;
      /// <summary>モデル構築失敗通知</summary>
      public static readonly long NOTICE_NG_MODEL_CONSTRUCTION = 202;
      /// <summary>計算完了通知</summary>
      public static readonly long NOTICE_COMPLETE_SIMULATION = 203;
      /// <summary>計算異常終了通知</summary>
      public static readonly long NOTICE_SIMULATION_ABEND = 204;
      /// <summary>計算進捗通知</summary>
      public static readonly long NOTICE_REPORT_SIMU_PROGRESS = 205;
      /// <summary>メインビューア起動完了通知</summary>
      public static readonly long NOTICE_MAINVIWER_RUN_COMPLETE = 206;

      /// <summary>送信先オブジェクトID</summary>
      protected long m_lTo;
      /// <summary>送信元オブジェクトID</summary>
      protected long m_lFrom;
      /// <summary>イベント番号</summary>
      protected long m_lEventNo;
      /// <summary>サブイベント番号</summary>
      protected long m_lSubEventNo;
      /// <summary>送信先種別</summary>
      protected HySKind m_csToSimKind;
      /// <summary>補助ID</summary>
      protected HySSuppID m_csSuppID;
      /// <summary>データ</summary>
      protected object m_csData;
      /// <summary>サブデータ</summary>
      protected object m_csSubData;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lTo">送信先オブジェクトID</param>
      /// <param name="lEventNo">イベント番号</param>
      public HySEventObject(long lTo, long lEventNo)
      {
         // The sender ID is not set here; SetFrom, which overrides the base event's method,
         // supplies it.
         m_lTo = lTo;
         // The event number is meant to be one of the static codes above, for example
         // CMND_START_SIMULATION (103).
         m_lEventNo = lEventNo;
      }
      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lTo">送信先オブジェクトID</param>
      /// <param name="lEventNo">イベント番号</param>
      /// <param name="csSubData">サブデータ</param>
      public HySEventObject(long lTo, long lEventNo, HySDataRoot csSubData)
         : this(lTo, lEventNo)
      {
         // The extra object goes to the sub data, not the main data, which stays null until
         // SetData is called.
         m_csSubData = csSubData;
      }
      /// <summary>送信先オブジェクトIDを設定する</summary>
      public void SetTo(long lTo)
      {
         // The receiver can be changed after construction, which lets the same event object be
         // readdressed.
         m_lTo = lTo;
      }
      /// <summary>送信先オブジェクトIDを取得する</summary>
      public long GetTo()
      {
         return m_lTo;
      }
      /// <summary>送信元オブジェクトIDを設定する</summary>
      public override void SetFrom(long lFrom)
      {
         // Overrides the base event's setter so that the sender ID is stored in this class's
         // field.
         m_lFrom = lFrom;
      }
      /// <summary>送信元オブジェクトIDを取得する</summary>
      public long GetFrom()
      {
         return m_lFrom;
      }
      /// <summary>イベント番号を設定する</summary>
      public void SetEventNo(long lEventNo)
      {
         // Replaces the number passed to the constructor.
         m_lEventNo = lEventNo;
      }
      /// <summary>イベント番号を取得する</summary>
      public long GetEventNo()
      {
         return m_lEventNo;
      }
      /// <summary>サブイベント番号を設定する</summary>
      public void SetSubEventNo(long lSubEventNo)
      {
         // The sub-number stays 0 unless set, and refines the meaning of the main event number.
         m_lSubEventNo = lSubEventNo;
      }
      /// <summary>サブイベント番号を取得する</summary>
      public long GetSubEventNo()
      {
         return m_lSubEventNo;
      }
      /// <summary>送信先種別を設定する</summary>
      public void SetToSimKind(HySKind csKind)
      {
         // Null is a valid value here, as GetToSimKind documents.
         m_csToSimKind = csKind;
      }
      /// <summary>送信先種別を取得する（nullは全業務宛て）</summary>
      public HySKind GetToSimKind()
      {
         return m_csToSimKind;
      }
      /// <summary>補助IDを設定する</summary>
      public void SetSuppID(HySID csID)
      {
         // A new HySSuppID is built from the ID's string rather than keeping the caller's object.
         // Passing null clears the stored ID.
         m_csSuppID = csID == null ? null : new HySSuppID(csID.GetString());
      }
      /// <summary>補助IDを取得する</summary>
      public HySSuppID GetSuppID()
      {
         return m_csSuppID;
      }
      /// <summary>データを設定する</summary>
      public void SetData(object csData)
      {
         // The payload is stored by reference as an object, so receivers must cast it to the type
         // the sender used.
         m_csData = csData;
      }
      /// <summary>データを取得する</summary>
      public object GetData()
      {
         // Returns null if SetData was never called.
         return m_csData;
      }
      /// <summary>サブデータを設定する</summary>
      public void SetSubData(object csSubData)
      {
         // Replaces any sub data given to the constructor.
         m_csSubData = csSubData;
      }
      /// <summary>サブデータを取得する</summary>
      public object GetSubData()
      {
         // Returns null if neither the constructor nor SetSubData supplied sub data.
         return m_csSubData;
      }
   }
}
