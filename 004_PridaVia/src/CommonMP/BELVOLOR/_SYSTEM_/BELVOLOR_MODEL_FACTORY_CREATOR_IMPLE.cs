/*
 * Supplies the framework with a model factory: CreateFactory builds a new
 * LinearReservoirModelFactory on every call and returns it as an McModelFactory.
 */
namespace CommonMP.BELVOLOR._SYSTEM_{
    /// <summary>
    /// モデルライブラリのFactoryクラスを生成するメソッドの作成クラス
    /// </summary>
    public class BELVOLOR_MODEL_FACTORY_CREATOR_IMPLE : BELVOLOR_MODEL_FACTORY_CREATOR{
        /// <summary>
        /// モデルライブラリのFactoryクラスを生成する
        /// </summary>
        /// <returns>モデルファクトリ</returns>
        public Interface.Model.McModelFactory CreateFactory(){
            return new global::PridaVia.LinearReservoirModelFactory();
        }
    }
}
