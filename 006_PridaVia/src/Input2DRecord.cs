/*
 * One time-stamped matrix read by FileInputMatrix; m_dDT is indexed [column, row], with dx columns
 * and dy rows.
 */
using System;

using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

using CommonMP.HYSSOP.CoreImpl.HSData;

namespace PridaVia
{
    public class Input2DRecord : HySDataRoot
    {
        public HySTime m_csTime;
        public Double[,] m_dDT;
        public long dx;
        public long dy;
        public Input2DRecord(int ax, int ay)
            :base()
        {
            m_dDT = new double[ax, ay];
            dx = ax;
            dy = ay;
        }
    }
}
