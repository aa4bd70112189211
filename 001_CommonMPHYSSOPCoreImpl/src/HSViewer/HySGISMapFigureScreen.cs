/*
 * Serves as the screen for the GIS figure display kind and works with the GIS map view held by its
 * base class. SetDispEventData takes figure data from a display event and passes it to that view.
 * NoticeObjectSelect copies a list of selected object IDs into a notice event, marks it as a
 * select-on or select-off notice, and sends it out through PutEvent. EventCallback handles no
 * events and always returns false.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSViewer;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSGIS;

namespace CommonMP.HYSSOP.CoreImpl.HSViewer
{
    public class HySGISMapFigureScreen : HySGISScreenBase
    {
        #region implement HySScreenBase Function

        /// <summary>
        /// Function to return the view kind of this screen.
        /// </summary>
        /// <returns>view kind of this screen</returns>
        public override HySKind GetViewKind()
        {
            return HySDefine.DISP_FORM_GIS_FIGURE;
        }

        /// <summary>
        /// Compares against the same constant that GetViewKind returns, so the two answers stay
        /// consistent.
        /// </summary>
        public override bool EqualViewKind(HySKind csViewKindID)
        {
           return HySDefine.DISP_FORM_GIS_FIGURE.Equals(csViewKindID);
        }

        /// <summary>
        /// Returns false for every event, so figure data reaches this screen only through
        /// SetDispEventData.
        /// </summary>
        public override bool EventCallback(HySSysEvent csEvent)
        {
            return false;
        }

        public override void SetDispEventData(HySSysEvent csEvent)
        {
            // The cast throws InvalidCastException if the event is not a HySEventObject.
            HySEventObject csEventData = (HySEventObject)csEvent;
            // Sub data of any other type, or null, is ignored, because "is" is false for null.
            if (csEventData.GetSubData() is HySGeoMapFigureData)
            {
                // The base view is cast to HySGISMapFigureView, and that cast throws if the view
                // is of another type.
                HySGeoMapFigureData csFigureCondition = (csEventData.GetSubData() as HySGeoMapFigureData);
                ((HySGISMapFigureView)m_csGISView).SetDispFigureData(csFigureCondition);
            }
        }
        #endregion

        #region virtual function

        public virtual void NoticeObjectSelect(bool bOnOffSw, HySDataLinkedList csIDList)
        {
            // The IDs go into a new list, so the event carries its own list and not the caller's
            // list object.
            HySDataLinkedList SelectedIDList = new HySDataLinkedList();
            // The count is read once and the loop runs exactly that many times. An empty list
            // produces an event with an empty list.
            long lNumOfID = csIDList.GetCount();
            csIDList.SetCursorFirst();
            for (long i = 0; i < lNumOfID; i++)
            {
                SelectedIDList.AddLast(csIDList.GetCursorData());
                csIDList.MoveCursorNext();
            }
            HySEventObject csGISEvent = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, HySEventObject.NOTICE_GIS_OK, SelectedIDList);
            // The sub event number is the only thing that marks the notice as a selection on or a
            // selection off.
            if (bOnOffSw)
            {//オン
                csGISEvent.SetSubEventNo(HySGISDefine.OBJECT_SELECT_ON);
            }
            else
            {//オフ
                csGISEvent.SetSubEventNo(HySGISDefine.OBJECT_SELECT_OFF);
            }
            this.PutEvent(csGISEvent);
        }
        #endregion
    }
}
