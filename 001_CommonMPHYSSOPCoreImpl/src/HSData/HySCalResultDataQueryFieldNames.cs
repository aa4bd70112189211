namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 計算結果データのキー情報・検索項目の名前
   /// </summary>
   public class HySCalResultDataQueryFieldNames
   {
      /// <summary>プロジェクト名称</summary>
      public static readonly HySString PROJECT_NAME = new HySString("PROJECT_NAME");
      /// <summary>管理者名称</summary>
      public static readonly HySString MANAGER_NAME = new HySString("MANAGER_NAME");
      /// <summary>モデル計算種別</summary>
      public static readonly HySString MODEL_CALC_TYPE = new HySString("MODEL_CALC_TYPE");
      /// <summary>モデル状況</summary>
      public static readonly HySString MODEL_SITUATION = new HySString("MODEL_SITUATION");
      /// <summary>モデル主題</summary>
      public static readonly HySString MODEL_SUBJECT = new HySString("MODEL_SUBJECT");
      /// <summary>モデル対象</summary>
      public static readonly HySString MODEL_TARGET = new HySString("MODEL_TARGET");
      /// <summary>モデル種類</summary>
      public static readonly HySString MODEL_TYPE = new HySString("MODEL_TYPE");
      /// <summary>要素ID</summary>
      public static readonly HySString ELEMENT_ID = new HySString("ELEMENT_ID");
      /// <summary>要素名称</summary>
      public static readonly HySString ELEMENT_NAME = new HySString("ELEMENT_NAME");
      /// <summary>データ型</summary>
      public static readonly HySString DATA_TYPE = new HySString("DATA_TYPE");
      /// <summary>次元１のセル数</summary>
      public static readonly HySString DATA_DIM1 = new HySString("DATA_DIM1");
      /// <summary>次元２のセル数</summary>
      public static readonly HySString DATA_DIM2 = new HySString("DATA_DIM2");
      /// <summary>次元３のセル数</summary>
      public static readonly HySString DATA_DIM3 = new HySString("DATA_DIM3");
      /// <summary>計算実行日時</summary>
      public static readonly HySString CALC_EXEC_DATE = new HySString("CALC_EXEC_DATE");
      /// <summary>計算結果の登録通し番号</summary>
      public static readonly HySString CALC_RESULT_SEQNO = new HySString("CALC_RESULT_SEQNO");
   }
}
