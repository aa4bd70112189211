/*
 * Holds descriptive data for a project: its ID and name, group name, administrator name and
 * several model descriptors. Only the ID and name are set by the constructor. The name and group
 * name can be changed later. The administrator and model fields have getters only, so in this
 * class they keep their default null unless a subclass assigns them.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data.ProjectCtl
{
    /// <summary>
    /// プロジェクト情報：ID、名称、グループ、管理者、モデルの種別・状況・主題・対象・種類
    /// </summary>
    [Serializable]
    public class McProjectInfData : HySDataRoot
    {
        /// <summary>プロジェクトID</summary>
        protected HySID m_csProjectID;
        /// <summary>プロジェクト名称</summary>
        protected HySString m_csProjectName;
        /// <summary>プロジェクトグループ名称</summary>
        protected HySString m_csProjectGroupName;
        /// <summary>管理者名称</summary>
        protected HySString m_csAdminName;
        /// <summary>モデル計算種別</summary>
        protected HySString m_csModelCalcType;
        /// <summary>モデル状況</summary>
        protected HySString m_csModelSituation;
        /// <summary>モデル主題</summary>
        protected HySString m_csModelSubject;
        /// <summary>モデル対象</summary>
        protected HySString m_csModelTarget;
        /// <summary>モデル種類</summary>
        protected HySString m_csModelType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McProjectInfData(HySID csProjectID, HySString csProjectName)
        {
            // No null checks are made, so a null ID or name is stored as given.
            m_csProjectID = csProjectID;
            m_csProjectName = csProjectName;
        }
        /// <summary>プロジェクトIDを取得する</summary>
        public HySID GetProjectID()
        {
            return m_csProjectID;
        }
        /// <summary>プロジェクト名称を取得する</summary>
        public HySString GetProjectName()
        {
            return m_csProjectName;
        }
        /// <summary>プロジェクト名称を設定する</summary>
        public void SetProjectName(HySString csName)
        {
            // The project ID cannot be changed after construction; only the name can.
            m_csProjectName = csName;
        }
        /// <summary>プロジェクトグループ名称を取得する（無ければ null）</summary>
        public HySString GetProjectGroupName()
        {
            return m_csProjectGroupName;
        }
        /// <summary>プロジェクトグループ名称を設定する</summary>
        public void SetProjectGroupName(HySString csName)
        {
            // Passing null clears the group name.
            m_csProjectGroupName = csName;
        }
        /// <summary>管理者名称を取得する</summary>
        public HySString GetAdminName()
        {
            // No setter exists for this or the model fields that follow, so they return null
            // unless a subclass sets them.
            return m_csAdminName;
        }
        /// <summary>モデル計算種別を取得する</summary>
        public HySString GetModelCalcType()
        {
            return m_csModelCalcType;
        }
        /// <summary>モデル状況を取得する</summary>
        public HySString GetModelSituation()
        {
            return m_csModelSituation;
        }
        /// <summary>モデル主題を取得する</summary>
        public HySString GetModelSubject()
        {
            return m_csModelSubject;
        }
        /// <summary>モデル対象を取得する</summary>
        public HySString GetModelTarget()
        {
            return m_csModelTarget;
        }
        /// <summary>モデル種類を取得する</summary>
        public HySString GetModelType()
        {
            return m_csModelType;
        }
    }
}
