/*
 * An element holding one calculation model, which accepts property settings only when the given ID
 * is its own.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// 計算要素：１つの計算モデルを持つ要素（システムモデルファクトリが ELEMENT_CALC で作る）
    /// </summary>
    public class McCalElement : McCmnElement
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McCalElement(HySIdentifier csID)
            : base(csID)
        {
        }
        /// <summary>自分のIDのときだけモデルにプロパティを設定する</summary>
        internal override bool SetProperty(HySID csElmID, McModelInfo csMdlInfo, ref McStructErrorInfo csErrorInfo)
        {
            // The && short-circuits, so for another element's ID the model is left untouched and
            // false is returned.
            return m_csID.Equals(csElmID) && m_csCalModel.SetProperty(csMdlInfo.GetPropertyInfo());
        }
        /// <summary>自分のIDのときだけモデルに計算途中のプロパティを設定する</summary>
        internal override bool SetOnlineProperty(HySID csElmID, McModelInfo csMdlInfo, ref McStructErrorInfo csErrorInfo)
        {
            McStateCalModelBase csModel = m_csCalModel as McStateCalModelBase;
            // Only models derived from McStateCalModelBase take online properties; for any other
            // model, or a foreign ID, the result is false.
            return m_csID.Equals(csElmID) && csModel != null && csModel.SetOnlineProperty(csMdlInfo.GetPropertyInfo() as McCellModelPropertyIF);
        }
        /// <summary>保存データを作る</summary>
        public override McCmnElementOutData CreateOutData()
        {
            // Returns a fresh, unfilled McCmnElementOutData; the caller fills in the ID and other
            // values.
            return new McCmnElementOutData();
        }
    }
}
