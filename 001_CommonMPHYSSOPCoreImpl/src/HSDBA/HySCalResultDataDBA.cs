using CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// 計算結果データベース（データベースディレクトリの CalResult フォルダ）
   /// </summary>
   public class HySCalResultDataDBA : HySCalResultDataDBASub
   {
      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySCalResultDataDBA() : base(@"\CalResult")
      {
      }
   }
}
