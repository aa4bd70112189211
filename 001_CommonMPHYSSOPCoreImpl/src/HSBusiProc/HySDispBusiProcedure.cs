/*
 * Handles the screen-display command. It takes the display control info from the event's data
 * container and reads the listed stock data from the calculation-result database. It stores the
 * list in that same container and posts it back to the viewer as a screen-update event through the
 * base class PutEvent.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSDBA;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSBusiProc
{
   /// <summary>
   /// 表示業務プロシージャ（HySDispBusiProcedureFactory が生成する）：スクリーンの画面表示指示の
   /// コンテナにある表示制御情報の保存データを計算結果データベースから読み、コンテナに入れて
   /// 画面更新としてビューアへ返す
   /// </summary>
   public class HySDispBusiProcedure : HySSysBusiProcedure
   {
      /// <summary>
      /// コンストラクタ（業務コントローラは登録時に設定される）
      /// </summary>
      public HySDispBusiProcedure() : base(null)
      {
      }
      /// <summary>
      /// 画面表示指示に表示する保存データを付けて、画面更新として送り手へ返す
      /// </summary>
      public override bool EventCallback(HySSysEvent csEvent)
      {
         HySEventObject csEventObj = (HySEventObject)csEvent;
         HySDataContainer csContainer = csEventObj.GetSubData() as HySDataContainer;
         // Any other event number, or sub-data that is not a HySDataContainer, gets no reply and
         // is still reported as handled.
         if (csEventObj.GetEventNo() != HySEventObject.CMND_DISP_SCREEN || csContainer == null)
         {
            return true;
         }
         HySDispBusiProcedureCtlInfo csCtlInfo = (HySDispBusiProcedureCtlInfo)csContainer.GetData(HySDispDefine.DISPCTL_INFO_KEYS);
         HySStockDataList csStockDataList;
         bool bRet = new HySCalResultDataDBA().GetDataList(csCtlInfo.GetStockIDs(), out csStockDataList);
         csContainer.SetData(HySDispDefine.STOCKDATALIST_KEYS, csStockDataList);
         // The reply reuses the request's container, and the command is display on success or
         // display-failed on failure, with the screen-update sub number either way.
         HySEventObject csAnswer = new HySEventObject(HySSysEvent.OBJID_VIEWER, bRet ? HySEventObject.CMND_DISPLY_COMMON : HySEventObject.NOTICE_DISPLY_NG, csContainer);
         csAnswer.SetSubEventNo(HySDispDefine.NOTICE_SCREEN_UPDATE);
         csAnswer.SetToSimKind(csEventObj.GetToSimKind());
         csAnswer.SetSuppID(csEventObj.GetSuppID());
         // The reply is posted even when the read failed, and the result is true only when both
         // the post and the read succeeded.
         return PutEvent(csAnswer) && bRet;
      }
   }
}
