using UnityEngine;

/**
 * Win EXE test
 */
public class DialogTest : MonoBehaviour {
    public void Start() {
    }

    private void OnGUI() {
    }
}
