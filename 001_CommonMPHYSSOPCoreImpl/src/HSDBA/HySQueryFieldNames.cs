using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// 保存データの検索項目の名前
   /// </summary>
   public class HySQueryFieldNames
   {
      /// <summary>ID</summary>
      public static readonly HySString ID = new HySString("ID");
      /// <summary>データ種別</summary>
      public static readonly HySString DATA_KIND = new HySString("DATA_KIND");
      /// <summary>シミュレーション種別</summary>
      public static readonly HySString SIM_KIND = new HySString("SIM_KIND");
      /// <summary>シミュレーションID</summary>
      public static readonly HySString SIM_ID = new HySString("SIM_ID");
      /// <summary>地点ID</summary>
      public static readonly HySString POINT_ID = new HySString("POINT_ID");
      /// <summary>保存名称</summary>
      public static readonly HySString SAVE_NAME = new HySString("SAVE_NAME");
      /// <summary>保存期間</summary>
      public static readonly HySString PRESERVED_PERIOD = new HySString("PRESERVED_PERIOD");
      /// <summary>ロットID（キー情報）</summary>
      public static readonly HySString LOT_ID = new HySString("LOT_ID");
      /// <summary>保存期間更新時刻</summary>
      public static readonly HySString PRESERVED_PERIOD_MODIFY_TIME = new HySString("PRESERVED_PERIOD_MODIFY_TIME");
   }
}
