using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSBusiProc
{
   /// <summary>
   /// 表示業務の定義値
   /// </summary>
   public class HySDispDefine
   {
      /// <summary>表示のコンテナのキー：表示制御情報</summary>
      public static readonly HySString DISPCTL_INFO_KEYS = new HySString("DISPCTL_INFO");
      /// <summary>表示のコンテナのキー：表示する保存データの一覧</summary>
      public static readonly HySString STOCKDATALIST_KEYS = new HySString("STOCKDATALIST");

      /// <summary>サブ番号：画面を閉じる</summary>
      public static readonly long NOTICE_SCREEN_CLOSE = 1;
      /// <summary>サブ番号：画面を更新する</summary>
      public static readonly long NOTICE_SCREEN_UPDATE = 2;
      /// <summary>親画面の形：検索条件画面の無い最新表示</summary>
      public static readonly long NOTICE_NO_SEARCH_CONDITION_SCREEN_LATEST = 3;
      /// <summary>サブ番号：計算結果データ一覧の要求</summary>
      public static readonly long NOTICE_CALC_RESULT_DATA_LIST_REQUEST = 4;
      /// <summary>サブ番号：結果の選択だけの通知</summary>
      public static readonly long NOTICE_ONLY_RESULT_SELECTION_NOTIFICATION = 5;

      /// <summary>保存データの種別：折れ線</summary>
      public static readonly HySObjectKind STOCKDATA_KIND_LINE = new HySObjectKind("STOCKDATA_KIND_LINE");
      /// <summary>保存データの種別：ハイドロ・ハイエト</summary>
      public static readonly HySObjectKind STOCKDATA_KIND_HYDROHYETO = new HySObjectKind("STOCKDATA_KIND_HYDROHYETO");
      /// <summary>保存データの種別：河床縦断</summary>
      public static readonly HySObjectKind STOCKDATA_KIND_RIVERBEDSERIALE = new HySObjectKind("STOCKDATA_KIND_RIVERBEDSERIALE");
      /// <summary>保存データの種別：HQ</summary>
      public static readonly HySObjectKind STOCKDATA_KIND_HQ = new HySObjectKind("STOCKDATA_KIND_HQ");
      /// <summary>保存データの種別：外部ファイル（保存名称がCSVファイル）</summary>
      public static readonly HySObjectKind STOCKDATA_KIND_EXTERNAL = new HySObjectKind("STOCKDATA_KIND_EXTERNAL");
   }
}
