/*
 * Holds the dam state that SimpleDamModel reads and changes between steps. It keeps the two limits
 * taken from properties, the current step's inflow and outflow, the outflow carried over from the
 * last step, and the stored volume.
 */
using System;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Tool;

namespace PridaVia 
{
	/// <summary>
	/// 簡易ダムモデルの演算データ
	/// </summary>
    [Serializable]
    public class SimpleDamModelInfo : McCalInfo
	{
        public double mQflood;

        public double mQinNext;
        public double mQoutNext;
        public double mQoutCurrent;
        public double mVol;

        /// <summary>
        /// Until SetProperty supplies a value, a rate of 0 allows no rise in outflow above the
        /// previous step.
        /// </summary>
        public double mQmaxChangeRate = 0.0;

        /*================================================================================================*/
        public override McCalInfo Clone()
        {
            // Builds a new instance and passes it to CopyInfo together with this one.
            SimpleDamModelInfo csCln = new SimpleDamModelInfo();
            csCln.CopyInfo(this);
            return csCln;
        }
        /*================================================================================================*/
        /// <summary>
        /// コピーメソッド
        /// </summary>
        /// <param name="csOrgInfo">コピー元データ</param>
        /// <returns></returns>
        public override bool CopyInfo(McCalInfo csOrgInfo)
        {
            bool bRet = true;
            SimpleDamModelInfo csOrg = (SimpleDamModelInfo)csOrgInfo;

            return bRet;
        }
    }
}
