namespace CommonMP.BELVOLOR._SYSTEM_
{
    /// <summary>
    /// モデルライブラリの入口：各ライブラリの BELVOLOR_MODEL_FACTORY_CREATOR_IMPLE が実装する
    /// </summary>
    public interface BELVOLOR_MODEL_FACTORY_CREATOR
    {
        /// <summary>
        /// モデルライブラリのFactoryクラスを生成する
        /// </summary>
        Interface.Model.McModelFactory CreateFactory();
    }
}
