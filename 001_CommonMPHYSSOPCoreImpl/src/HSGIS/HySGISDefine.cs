namespace CommonMP.HYSSOP.CoreImpl.HSGIS
{
   /// <summary>
   /// GISの定義値
   /// </summary>
   public class HySGISDefine
   {
      /// <summary>選択通知のサブ番号：選択</summary>
      public static readonly long OBJECT_SELECT_ON = 1;
      /// <summary>選択通知のサブ番号：選択解除</summary>
      public static readonly long OBJECT_SELECT_OFF = 2;
   }
}
