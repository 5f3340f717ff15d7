/// <summary>
/// Web view callbacks for load start, finish and failure, each given the URL.
/// </summary>
public interface IWebViewCallback
{
    void onLoadStart(string url);

    void onLoadFinish(string url);

    void onLoadFail(string url);
}
