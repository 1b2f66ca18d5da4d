using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
using SLMAcore;


public class AssetBundle
{
    UnityEngine.AssetBundle bundle;

    public static AssetBundle LoadFromStream(System.IO.Stream stream) => new AssetBundle { bundle = UnityEngine.AssetBundle.LoadFromStream(stream) };

    public Object LoadAsset(string name) => bundle.LoadAsset(name);
}

public class KillOverTime : MonoBehaviour
{
    public float damageOverTime;
    LayerMask m_killMask = 1;
    private void OnTriggerStay(Collider other)
    {
        if (!other.GetComponentInParent<Rigidbody>())
            return;

        var data = other.transform.root.GetComponentInChildren<DataHandler>();
        // Damage per second is damageOverTime percent of max health. For example, 10 with
        // maxHealth 500 gives 50 per second. A value of zero does nothing. Only the layers in
        // m_killMask take damage, which is layer 0.
        if (data && damageOverTime != 0f && !data.Dead && (m_killMask & 1 << other.gameObject.layer) != 0)
            data.healthHandler.TakeDamage(damageOverTime * Time.deltaTime * (0.01f * data.maxHealth), Vector3.zero, null);
    }
}
