using UnityEngine;

public class BossButton : MonoBehaviour
{
    public GameObject thumbnail;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetIcon(string url)
    {
        // サムネイルをオブジェクトからはずす
        if (thumbnail.transform.childCount > 1) { // ネットワーク接続のく前に、インスタンスの生成自体はおこなわれてるので
            GameObject.Destroy(thumbnail.transform.GetChild(0).gameObject);
        }

        TextureLoader.LoadTexture(thumbnail, url, null);
    }
}
