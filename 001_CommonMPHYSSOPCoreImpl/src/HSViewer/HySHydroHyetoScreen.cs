/*
 * Acts as the screen for the hydrograph and hyetograph display kind and wraps a form that
 * implements HySHydroHyetoFormIF. SetViewForm supplies the form, and every lifecycle call and
 * display call is passed on to it, with no effect while the field is null. Initialize links the
 * form back to this screen and then initializes it, so a form set after Initialize never gets that
 * link. Incoming events reach the form only for four display event numbers, and EventCallback
 * reports true whatever the form does.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSViewer;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSViewer
{
    public class HySHydroHyetoScreen : HySScreenBase
    {
        /// <summary>
        /// Stays null until SetViewForm is given an object of this interface type.
        /// </summary>
        private HySHydroHyetoFormIF m_csForm;
		
		#region implement HySScreenBase Function

        public override HySKind GetViewKind()
        {
            return HySDefine.DISP_FORM_HYDRO_HYETO_GRAPH;
        }

        public override bool EqualViewKind(HySKind csViewKindID)
        {
			return HySDefine.DISP_FORM_HYDRO_HYETO_GRAPH.Equals(csViewKindID);
        }

        public override void Initialize()
        {
			if (null != m_csForm)
			{
				// The back reference to this screen is set on the form before the form
				// initializes.
				m_csForm.SetScreen(this);
				m_csForm.Initialize();
			}
        }

        public override void Terminate()
        {
            if (null != m_csForm)
            {
                m_csForm.Terminate();
            }
        }

        /// <summary>
        /// Function to display the screen.
        /// </summary>
        public override void ShowScreen()
        {
			if (m_csForm != null)
			{
				m_csForm.Show();
			}
        }

        /// <summary>
        /// Function to undisplay the screen.
        /// </summary>
        public override void HideScreen()
        {
            if (null != m_csForm)
            {
                m_csForm.Hide();
            }
        }

        /// <summary>
        /// Function to redisplay the screen.
        /// </summary>
        public override void RenewScreen()
        {
            if (m_csForm != null)
            {
                m_csForm.Renew();
            }
        }

        /// <summary>
        /// Function to close the screen.
        /// </summary>
        public override void CloseScreen()
        {
            if (m_csForm != null)
            {
                m_csForm.Close();
            }
        }

        public override void InitiateScreen()
        {
			if (null != m_csForm)
			{
				m_csForm.InitiateScreen();
			}
		}
        /// <summary>
        /// Function for receiving an event.
        /// </summary>
        /// <param name="csEvent">an event</param>
        /// <returns>True: It succeeded in handling processing about the event.
        /// False: Failure</returns>
		public override bool EventCallback(HySSysEvent csEvent)
		{
			// This value is never assigned again, so the result is true even when no form is set
			// or the event is not one of the four numbers.
			bool bRes = true;
			// An event that is not a HySEventObject makes this cast throw.
			HySEventObject csEventData = (HySEventObject)csEvent;
			long lEventNo = csEventData.GetEventNo();
			long lSuppID = csEventData.GetSuppID();
			HySObjectKind csToObjKind = (HySObjectKind)csEventData.GetToSimKind();
			// Any event number outside these four is ignored.
			if ((HySEventObject.CMND_DISPLY_COMMON == lEventNo)
				|| (HySEventObject.CMND_DISP_SCREEN == lEventNo)
				|| (HySEventObject.NOTICE_DISPLY_OK == lEventNo)
				|| (HySEventObject.NOTICE_DISPLY_NG == lEventNo))
			{
				if (m_csForm != null)
				{
					m_csForm.EventCallback(csEvent);
				}
			}
			return bRes;
		}

		public override void SetDispEventData(HySSysEvent csEvent)
		{
            // Reuses EventCallback, so display data must carry one of the four accepted event
            // numbers to reach the form.
            EventCallback(csEvent);
        }

		public override void SetViewForm(HySViewForm csViewForm)
		{
			// The "as" cast yields null for an object of another type, which replaces any previous
			// form and stops all forwarding.
			m_csForm = csViewForm as HySHydroHyetoFormIF;
		}

		#endregion

	}
}
