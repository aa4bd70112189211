using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// 保存データ（HySStockData）のデータベースの基底クラス（成功で true）
   /// </summary>
   public abstract class HySCommonDBA
   {
      /// <summary>IDのデータを取得する</summary>
      public abstract bool GetData(HySIdentifier csID, out HySStockData csStockData);
      /// <summary>IDのデータを取得する（１つでも無ければ失敗）</summary>
      public abstract bool GetDataList(HySIdentifier[] csIDs, out HySStockDataList csStockDataList);
      /// <summary>検索条件に合うデータを取得する</summary>
      public abstract bool SearchList(HySQueryCtlData csQuery, out HySStockDataList csStockDataList);
      /// <summary>新しいデータを登録する</summary>
      public abstract bool RegisterNew(HySStockData csStockData);
      /// <summary>新しいデータをまとめて登録する</summary>
      public abstract bool RegisterNew(HySStockDataList csStockDataList);
      /// <summary>同じIDのデータを置き換える</summary>
      public abstract bool Update(HySStockData csStockData);
      /// <summary>検索条件に合うデータを削除する</summary>
      public abstract bool Delete(HySQueryCtlData csQuery);
      /// <summary>IDのデータを削除する</summary>
      public abstract bool Delete(HySIdentifier[] csIDs);
      /// <summary>IDのデータを削除する</summary>
      public abstract bool Delete(HySIdentifier csID);
      /// <summary>検索条件に合うデータの一部を更新する</summary>
      public abstract bool UpdatePartial(HySQueryCtlData csQuery, HySDataHashTable csChanges);
   }
}
