/*
 * Holds what both ends of a connection share: connection ID and name, upstream and downstream
 * element and port, interpolation type and value characteristics, plus the receive and send
 * objects. CreateMcReceiveCellData and CreateSendCellData build those two objects and give each a
 * back reference to this object. Clone copies only the connection description through CopyInfo.
 * The copy therefore has a new empty receive object and no send object. IsReadPast compares a time
 * with the receive object's current time.
 */
using System;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data.TranInfo
{
    /// <summary>
    /// 伝送データの共通情報：接続ID・名称、上流・下流の要素とポート、補間方法、値の特性、
    /// 接続の受信データと送信データ
    /// </summary>
    [Serializable]
    public class McTranInfoCommon : McTranCommonCellDataIF
    {
        /// <summary>接続ID</summary>
        protected HySID m_csConnectionID;
        /// <summary>接続名称</summary>
        protected HySString m_csConnectionName;
        /// <summary>上流要素</summary>
        protected McElement m_csUpperElement;
        /// <summary>上流要素のポート</summary>
        protected McPort m_csUpperPort;
        /// <summary>下流要素</summary>
        protected McElement m_csLowerElement;
        /// <summary>下流要素のポート</summary>
        protected McPort m_csLowerPort;
        /// <summary>補間方法</summary>
        protected HySDefine.InterpolateType m_eInterpolateType = HySDefine.InterpolateType.EXTENSION;
        /// <summary>セル内の値の特性</summary>
        protected HySDataCharacteristicInCell m_csCellChara;
        /// <summary>受信データ</summary>
        protected McReceiveCellData m_csReceiveCellData = new McReceiveCellData();
        /// <summary>送信データ</summary>
        protected McSendCellData m_csSendCellData;

        /// <summary>複製を作る（受信・送信データは新しく作る）</summary>
        public McTranCommonCellDataIF Clone()
        {
            // The copy starts with the receive object from the field initializer and a null send
            // object.
            McTranInfoCommon csNew = new McTranInfoCommon();
            csNew.CopyInfo(this);
            return csNew;
        }
        /// <summary>接続情報を複写する（null は何もしない）</summary>
        public void CopyInfo(McTranInfoCommon csOrg)
        {
            if (csOrg == null)
            {
                // A null source leaves every field as it was.
                return;
            }
            // The copy shares the same ID, element, port and characteristic objects with the
            // source instead of cloning them.
            m_csConnectionID = csOrg.m_csConnectionID;
            m_csConnectionName = csOrg.m_csConnectionName;
            m_csUpperElement = csOrg.m_csUpperElement;
            m_csUpperPort = csOrg.m_csUpperPort;
            m_csLowerElement = csOrg.m_csLowerElement;
            m_csLowerPort = csOrg.m_csLowerPort;
            m_eInterpolateType = csOrg.m_eInterpolateType;
            m_csCellChara = csOrg.m_csCellChara;
        }
        /// <summary>受信データを作る</summary>
        public void CreateMcReceiveCellData(McCellArrayTranInfoPropertyInfo csProperty)
        {
            // A new receive object replaces any earlier one, so a time set on the old one is lost.
            m_csReceiveCellData = new McReceiveCellData();
            m_csReceiveCellData.SetCommonInf(this);
            // If the property has no value index map, the receive object later builds an identity
            // map.
            m_csReceiveCellData.SetCellDataGetter(csProperty.GetCellDataGetter());
            McTranInfoPattern csPattern = csProperty.GetReceiveTranInfoPattern() as McTranInfoPattern;
            // Without a McTranInfoPattern the receive object has no pattern and keeps its default
            // EXTENSION interpolation; this object's m_eInterpolateType is not consulted.
            if (csPattern != null)
            {
                m_csReceiveCellData.SetTranInfoPattern(csPattern);
                m_csReceiveCellData.SetInterpolateType(csPattern.GetInterpolateType());
            }
        }
        /// <summary>
        /// 受信側がその時刻まで読み進めたか（受信側はその時刻より前をもう補間に使わない）
        /// </summary>
        public bool IsReadPast(HySTime csTime)
        {
            // True when csTime is at or before the receiver's current time. With the receiver at
            // 120, times 60 and 120 give true and 180 gives false.
            return !csTime.After(m_csReceiveCellData.GetCurrentTime());
        }
        /// <summary>受信データを取得する</summary>
        public McReceiveCellDataIF GetReceiveCellData()
        {
            return m_csReceiveCellData;
        }
        /// <summary>送信データを作る</summary>
        public void CreateSendCellData(McCellArrayTranInfoPropertyInfo csProperty)
        {
            // Replaces any earlier send object and sets only its back reference.
            m_csSendCellData = new McSendCellData();
            m_csSendCellData.SetCommonInf(this);
        }
        /// <summary>送信データを取得する</summary>
        public McSendCellDataIF GetSendCellData()
        {
            // Null until CreateSendCellData is called, and also on a clone.
            return m_csSendCellData;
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
        /// <summary>セル内の値の特性を設定する</summary>
        public void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
        {
            m_csCellChara = csCellChara;
        }
        /// <summary>接続IDを設定する</summary>
        public void SetConnectionID(HySID csID)
        {
            m_csConnectionID = csID;
        }
        /// <summary>接続IDを取得する</summary>
        public HySID GetConnectionID()
        {
            return m_csConnectionID;
        }
        /// <summary>接続名称を設定する</summary>
        public void SetConnectionName(HySString csName)
        {
            m_csConnectionName = csName;
        }
        /// <summary>接続名称を取得する</summary>
        public HySString GetConnectionName()
        {
            return m_csConnectionName;
        }
        /// <summary>上流要素を設定する</summary>
        public void SetUpperElement(McElement csElement)
        {
            m_csUpperElement = csElement;
        }
        /// <summary>上流要素を取得する</summary>
        public McElement GetUpperElement()
        {
            return m_csUpperElement;
        }
        /// <summary>上流要素のIDを取得する</summary>
        public HySID GetUpperElementID()
        {
            // Null when no upstream element is set; otherwise the ID is cast to HySID, which
            // throws for another HySIdentifier type.
            return m_csUpperElement == null ? null : (HySID)m_csUpperElement.GetID();
        }
        /// <summary>上流要素のポートを設定する</summary>
        public void SetUpperPort(McPort csPort)
        {
            m_csUpperPort = csPort;
        }
        /// <summary>下流要素を設定する</summary>
        public void SetLowerElement(McElement csElement)
        {
            m_csLowerElement = csElement;
        }
        /// <summary>下流要素を取得する</summary>
        public McElement GetLowerElement()
        {
            return m_csLowerElement;
        }
        /// <summary>下流要素のIDを取得する</summary>
        public HySID GetLowerElementID()
        {
            // Follows the same rule as GetUpperElementID, for the downstream element.
            return m_csLowerElement == null ? null : (HySID)m_csLowerElement.GetID();
        }
        /// <summary>下流要素のポートを設定する</summary>
        public void SetLowerPort(McPort csPort)
        {
            m_csLowerPort = csPort;
        }
    }
}
