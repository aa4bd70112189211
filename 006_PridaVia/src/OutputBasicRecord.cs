/*
 * A time-stamped record holding a Double array whose length is the constructor's lDim.
 */
using System;

using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

using CommonMP.HYSSOP.CoreImpl.HSData;

namespace PridaVia
{
    [Serializable]
    public class OutputBasicRecord : HySDataRoot
    {
        public HySTime m_csTime;
        public Double[] m_dDT;
        public OutputBasicRecord(long lDim)
        {
            m_dDT = new double[lDim];
        }
    }
}
