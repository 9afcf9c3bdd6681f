// Stand-in for DigitalRuby.ThunderAndLightning's LightningBoltScript: holds the camera the bolts face.
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltScript : MonoBehaviour
    {
        public Camera Camera;
    }
}
