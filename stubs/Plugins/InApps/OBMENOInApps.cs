// Stand-in for the game's in-app product catalogue (OBMENOInApps): only the product ids the store strips buy.
using UnityEngine;

/// <summary>allSkus: cash packs at 0..7, gold packs from 8 (the gold strip i buys allSkus[8 + i]).</summary>
public class OBMENOInApps : MonoBehaviour
{
    static OBMENOInApps instance;
    /// <summary>The one in the scene, else a new one on its own object that survives scene changes.</summary>
    public static OBMENOInApps Instance
    {
        get
        {
            if (instance) return instance;
            instance = FindObjectOfType<OBMENOInApps>();
            if (!instance) { var go = new GameObject("OBMENOInApps"); DontDestroyOnLoad(go); instance = go.AddComponent<OBMENOInApps>(); }
            return instance;
        }
    }

    public string[] allSkus =
    {
        "cash_pack_1", "cash_pack_2", "cash_pack_3", "cash_pack_4", "cash_pack_5", "cash_pack_6", "cash_pack_7", "cash_pack_8",
        "gold_pack_1", "gold_pack_2", "gold_pack_3", "gold_pack_4", "gold_pack_5", "gold_pack_6", "gold_pack_7", "gold_pack_8", "gold_pack_9",
    };

    void Awake() { if (!instance) instance = this; }
}
