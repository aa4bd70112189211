/*
 * Base for model library factories that sets its factory ID at construction from the subclass's
 * CreateFactoryID. It gives subclasses a shared linked list, m_csCalModelInforList, that they can
 * fill for their model list. Model, calculation data, property and initial info creation are all
 * left abstract.
 */
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.Interface.Model
{
    /// <summary>
    /// モデルファクトリの基底クラス：ファクトリIDを CreateFactoryID から設定し、モデル一覧を持つ
    /// </summary>
    public abstract class McBasicModelFactoryBase : HySFactoryMono, McModelFactory
    {
        /// <summary>
        /// 計算モデル情報一覧
        /// </summary>
        protected HySDataLinkedList m_csCalModelInforList = new HySDataLinkedList();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McBasicModelFactoryBase()
        {
            // CreateFactoryID is a virtual call made while the base constructor runs, so a derived
            // override sees its own field initializers already applied but nothing its constructor
            // body sets; the ID must come from constants or such fields.
            SetFactoryID(CreateFactoryID());
        }

        /// <summary>ファクトリIDの生成</summary>
        public abstract HySID CreateFactoryID();
        /// <summary>計算モデルを生成する</summary>
        public abstract McCalModel CreateCalModel(HySObjectKind csModelKind);
        /// <summary>計算用データを生成する</summary>
        public abstract McCalInfo CreateCalInfo(HySObjectKind csModelKind);
        /// <summary>モデルのプロパティ情報を生成する</summary>
        public abstract McCellModelPropertyIF CreateModelProperty(HySID csLibraryID, HySObjectKind csModelKind);
        /// <summary>モデルの初期情報を生成する</summary>
        public abstract McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind);
        /// <summary>モデル一覧を取得する</summary>
        public abstract HySDataLinkedList GetCalModelInfoList();
    }
}
