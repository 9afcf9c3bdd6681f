// Stand-in for DigitalRuby.ThunderAndLightning's LightningBoltPrefabScript: holds its end points; ManualMode false emits, true stops.
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltPrefabScript : LightningBoltScript
    {
        public GameObject Source;
        public GameObject Destination;
        public bool ManualMode;
    }
}
