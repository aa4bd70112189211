namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// データの種別
   /// </summary>
   public class HySDataKindDefine
   {
      /// <summary>任意の値</summary>
      public static readonly HySObjectKind ANY_VALUE = new HySObjectKind("ANY_VALUE");
      /// <summary>流量</summary>
      public static readonly HySObjectKind QUANTITY_OF_WATER_FLOW = new HySObjectKind("QUANTITY_OF_WATER_FLOW");
      /// <summary>貯留量</summary>
      public static readonly HySObjectKind WATER_VOLUME = new HySObjectKind("WATER_VOLUME");
   }
}
