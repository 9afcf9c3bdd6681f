using UnityEngine;
using UnityEngine.UI;

using SA.Common.Pattern;

public class checker : MonoBehaviour
{
    Button button;
    // Start is called before the first frame update
    void Start()
    {
       button = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
       // Polled every frame so the button follows sign-in and sign-out as they happen.
       button.interactable =GooglePlayConnection.Instance.IsConnected;
    }
}
