using System;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// モデル計算用データ（モデル毎の状態）の基底クラス
    /// </summary>
    [Serializable]
    public abstract class McCalInfo
    {
        /// <summary>複製を作る</summary>
        public abstract McCalInfo Clone();
        /// <summary>内容を複写する</summary>
        public abstract bool CopyInfo(McCalInfo csOrgInfo);
    }
}
