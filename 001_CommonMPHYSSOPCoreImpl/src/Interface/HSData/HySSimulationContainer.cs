namespace CommonMP.HYSSOP.Interface.HSData
{
   /// <summary>
   /// シミュレーションのデータの入れ物
   /// </summary>
   public interface HySSimulationContainer : HySContainer
   {
   }
}
