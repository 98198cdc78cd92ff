using UnityEngine;
using UnityEngine.UI;

public class HealthDisplayer : MonoBehaviour
{
    public HasHealth health;

    Text text_component;

    // Start is called before the first frame update
    void Start()
    {
        text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Either reference may be missing, for example when no Text sits on this object. Nothing
        // is written then.
        if (health != null && text_component != null)
        {
            // For example, health 2.5 shows "Health: 2.5".
            text_component.text = ("Health: " + health.GetHealth().ToString());
        }
    }
}
