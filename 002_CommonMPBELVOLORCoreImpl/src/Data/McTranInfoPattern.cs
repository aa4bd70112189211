/*
 * Describes one transfer pattern of a model port: its ID, transfer data kind, name, per-cell value
 * characteristic and interpolation method. The series classes read it in SetProperty. A receive
 * pattern supplies the interpolation type; a send pattern supplies the value characteristic, the
 * pattern ID and the number of values per cell through GetDimension.
 */
using System;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// 伝送パターン：モデルのポートが受信・送信するデータの種別、セル内の値の特性、補間方法
    /// </summary>
    [Serializable]
    public class McTranInfoPattern : McTranInfoPatternPropertyIF
    {
        /// <summary>パターンID</summary>
        protected HySID m_csPatternID;
        /// <summary>伝送データ種別</summary>
        protected HySObjectKind m_csTranDataKind;
        /// <summary>名称</summary>
        protected string m_sName;
        /// <summary>セル内の値の特性</summary>
        protected HySDataCharacteristicInCell m_csCellChar;
        /// <summary>補間方法</summary>
        protected HySDefine.InterpolateType m_eInterpolateType = HySDefine.InterpolateType.EXTENSION;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McTranInfoPattern(HySID csID, HySObjectKind csTranInfoKind, string sName)
        {
            m_csPatternID = csID;
            m_csTranDataKind = csTranInfoKind;
            m_sName = sName;
        }
        /// <summary>パターンIDを取得する</summary>
        public HySID GetPatternID()
        {
            return m_csPatternID;
        }
        /// <summary>伝送データ種別を取得する</summary>
        public HySObjectKind GetTranDataKind()
        {
            return m_csTranDataKind;
        }
        /// <summary>セル内の値の特性を作る（設定はしない）</summary>
        public HySDataCharacteristicInCell CreateCellDataCharacteristic(long lValNum)
        {
            // The new characteristic is only returned; the caller must pass it to
            // SetCellDataCharacteristic for it to take effect.
            return new HySDataCharacteristicInCell(lValNum);
        }
        /// <summary>セル内の値の特性を設定する</summary>
        public void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChar)
        {
            m_csCellChar = csCellChar;
        }
        /// <summary>セル内の値の特性を取得する</summary>
        public HySDataCharacteristicInCell GetCellDataCharacteristic()
        {
            return m_csCellChar;
        }
        /// <summary>セル内の値の数を取得する（各次元のセル数は接続が決める）</summary>
        public void GetDimension(ref long lDim1, ref long lDim2, ref long lDim3, ref long lDimInCell)
        {
            // Only the value count is written; the other ref arguments keep whatever the caller
            // passed, which is why callers set them to 0. If no characteristic has been set, this
            // throws NullReferenceException.
            lDimInCell = m_csCellChar.GetDataNumber();
        }
        /// <summary>補間方法を設定する</summary>
        public void SetInterpolateType(HySDefine.InterpolateType eType)
        {
            m_eInterpolateType = eType;
        }
        /// <summary>補間方法を取得する</summary>
        public HySDefine.InterpolateType GetInterpolateType()
        {
            return m_eInterpolateType;
        }
    }
}
