/*
 * Holds shop configuration strings that Json.NET maps from the JSON keys named in the attributes.
 * The constructor sets built-in defaults, and Json.NET fills properties after construction, so any
 * key present in the JSON replaces its default. ADGroups lists group names, each followed by a
 * colon and comma-separated numbers, with entries ending in semicolons. Each ADGroupIaps string is
 * a semicolon-ended list of entries shaped productId:label,number, where the label may be empty.
 */
using UnityEngine;
using Newtonsoft.Json;

public class ShopData
{

    [JsonProperty("ADGroups")]
    public string ADGroups
    {
        get;
        set;
    }

    [JsonProperty("ADGroupIaps1")]
    public string ADGroupIaps1
    {
        get;
        set;
    }
    [JsonProperty("ADGroupIaps2")]
    public string ADGroupIaps2
    {
        get;
        set;
    }
    [JsonProperty("ADGroupIaps3")]
    public string ADGroupIaps3
    {
        get;
        set;
    }

    [JsonProperty("ADGroupIaps1_noad")]
    public string ADGroupIaps1_noad
    {
        get;
        set;
    }
    [JsonProperty("ADGroupIaps2_noad")]
    public string ADGroupIaps2_noad
    {
        get;
        set;
    }
    [JsonProperty("ADGroupIaps3_noad")]
    public string ADGroupIaps3_noad
    {
        get;
        set;
    }

    public ShopData()
    {
        // Structure example: "midad:2;" is group midad with the single value 2, while
        // "moread:2,3;" carries two values.
        ADGroups = "moread:2,3;midad:2;lessad:2;highiap:2;";

        // The three lists share one layout: a sale entry first, then five priced entries, then a
        // final entry whose label and number are both empty.
        ADGroupIaps1 = "com.wordguess.go.wordpuzzle.ios.us.removeadssale:,485;com.wordguess.go.wordpuzzle.ios.us.coin1.c:,250;com.wordguess.go.wordpuzzle.ios.us.coin3.c:25%More,940;com.wordguess.go.wordpuzzle.ios.us.removeads5.c:60%More,1990;com.wordguess.go.wordpuzzle.ios.us.removeads10.c:80%More,4450;com.wordguess.go.wordpuzzle.ios.us.removeads20.c:120%More,12200;com.wordguess.go.wordpuzzle.ios.us.removeads0:,;";
        ADGroupIaps2 = "com.wordguess.go.wordpuzzle.ios.us.removeadssale:,485;com.wordguess.go.wordpuzzle.ios.us.coin2:,485;com.wordguess.go.wordpuzzle.ios.us.coin5:25%More,1510;com.wordguess.go.wordpuzzle.ios.us.removeads10:60%More,3895;com.wordguess.go.wordpuzzle.ios.us.removeads20:75%More,8525;com.wordguess.go.wordpuzzle.ios.us.removeads50:110%More,25585;com.wordguess.go.wordpuzzle.ios.us.removeads0:,;";
        ADGroupIaps3 = "com.wordguess.go.wordpuzzle.ios.us.removeadssale:,485;com.wordguess.go.wordpuzzle.ios.us.coin2.a:,450;com.wordguess.go.wordpuzzle.ios.us.coin8.a:10%More,2090;com.wordguess.go.wordpuzzle.ios.us.removeads20.a:25%More,5950;com.wordguess.go.wordpuzzle.ios.us.removeads50.a:40%More,16660;com.wordguess.go.wordpuzzle.ios.us.removeads80.a:60%More,30450;com.wordguess.go.wordpuzzle.ios.us.removeads0:,;";

        // Each _noad list repeats the five middle entries of the matching list above with the same
        // labels and numbers, but uses coin product ids and has no leading sale entry or trailing
        // empty entry.
        ADGroupIaps1_noad = "com.wordguess.go.wordpuzzle.ios.us.coin1.c:,250;com.wordguess.go.wordpuzzle.ios.us.coin3.c:25%More,940;com.wordguess.go.wordpuzzle.ios.us.coin5.c:60%More,1990;com.wordguess.go.wordpuzzle.ios.us.coin10.c:80%More,4450;com.wordguess.go.wordpuzzle.ios.us.coin20.c:120%More,12200;";
        ADGroupIaps2_noad = "com.wordguess.go.wordpuzzle.ios.us.coin2:,485;com.wordguess.go.wordpuzzle.ios.us.coin5:25%More,1510;com.wordguess.go.wordpuzzle.ios.us.coin10:60%More,3895;com.wordguess.go.wordpuzzle.ios.us.coin20:75%More,8525;com.wordguess.go.wordpuzzle.ios.us.coin50:110%More,25585;";
        ADGroupIaps3_noad = "com.wordguess.go.wordpuzzle.ios.us.coin2.a:,450;com.wordguess.go.wordpuzzle.ios.us.coin8.a:10%More,2090;com.wordguess.go.wordpuzzle.ios.us.coin20.a:25%More,5950;com.wordguess.go.wordpuzzle.ios.us.coin50.a:40%More,16660;com.wordguess.go.wordpuzzle.ios.us.coin80.a:60%More,30450;";
    }
}
