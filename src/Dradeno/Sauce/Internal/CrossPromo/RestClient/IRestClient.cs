/*
 * Declares an internal interface with three parameterless members, where only IsRetrieveInfo
 * returns a value.
 */
namespace Dradeno.Sauce.Internal.CrossPromo.RestClient
{
    interface IRestClient
    {
        void GetGameInfoAndDownload();
        bool IsRetrieveInfo();
        void BufferVideosInCache();
    }
}
