// Stand-in for the MtaService analytics SDK (Tencent MTA): it prints each call and sends and keeps nothing.
using System;
using System.Collections.Generic;

public static class MtaService
{
    static void Print(string _call, string _arg, Dictionary<string, string> _values = null)
    {
        string values = _values == null ? "" : " " + string.Join(", ", Array.ConvertAll(new List<KeyValuePair<string, string>>(_values).ToArray(), kv => kv.Key + "=" + kv.Value));
        Console.WriteLine("mta: " + _call + " " + _arg + values);
    }

    public static void StartStatServiceWithAppKey(string _appKey) { Print("StartStatServiceWithAppKey", _appKey); }
    public static void TrackBeginPage(string _page) { Print("TrackBeginPage", _page); }
    public static void TrackEndPage(string _page) { Print("TrackEndPage", _page); }
    public static void TrackCustomBeginKVEvent(string _event, Dictionary<string, string> _values) { Print("TrackCustomBeginKVEvent", _event, _values); }
    public static void TrackCustomEndKVEvent(string _event, Dictionary<string, string> _values) { Print("TrackCustomEndKVEvent", _event, _values); }

    // The device's id: here the machine's name.
    public static string GetMid()
    {
        return "mid-" + Environment.MachineName;
    }
}
