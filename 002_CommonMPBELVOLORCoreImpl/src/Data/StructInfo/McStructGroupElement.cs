/*
 * Extends a structure element with two lists, one of child elements and one of connections, both
 * created empty with the object. The getters return the stored lists themselves, so
 * McStructInfo.ReadProject fills them by adding to the returned lists.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data.StructInfo
{
    /// <summary>
    /// 構造情報のグループ要素：内の要素と接続の一覧
    /// </summary>
    [Serializable]
    public class McStructGroupElement : McStructElement
    {
        /// <summary>要素一覧</summary>
        protected HySDataLinkedList m_csElementList = new HySDataLinkedList();
        /// <summary>接続一覧</summary>
        protected HySDataLinkedList m_csConnectionList = new HySDataLinkedList();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McStructGroupElement(HySID csID, HySString csName, McModelInfo csModelInfo)
            : base(csID, csName, csModelInfo)
        {
        }
        /// <summary>要素一覧を取得する</summary>
        public HySDataLinkedList GetElementList()
        {
            // Returns the field's list itself, so additions through it change this group.
            return m_csElementList;
        }
        /// <summary>接続一覧を取得する</summary>
        public HySDataLinkedList GetConnectionList()
        {
            return m_csConnectionList;
        }
    }
}
