/*
 * Plain data record of two identifiers, an integer timeout and a provider string, plus three
 * provider-type string constants; the constructor only copies its four arguments into the public
 * fields and checks none of them.
 */
using UnityEngine;

public class AdmobModel
{

    public const string PROVIDER_TYPE_DEVELOPER = "DEVELOPER";
    public const string PROVIDER_TYPE_DIRECTOR_SALE = "DIRECTOR_SALE";
    public const string PROVIDER_TYPE_SALE = "SALE";

    public string bannerId;
    public string interstitialId;
    public int timeout;
    public string provider;

    public AdmobModel(string bannerId, string interstitialId, int timeout, string provider)
    {
        this.bannerId = bannerId;
        this.interstitialId = interstitialId;
        this.timeout = timeout;
        this.provider = provider;
    }

}
