/*
 * Declares a model interface combining McRoot and HySRoot, adding one method that takes a DLL name
 * and returns a bool.
 */
using CommonMP.HYSSOP.Interface;

namespace CommonMP.BELVOLOR.Interface.Model
{
    public interface McModelDLLImport : McRoot, HySRoot
    {
        bool ImportDLL(string sDLLName);
    }
}
