using UnityEngine;

public class MoveCapsule : MonoBehaviour
{
    public float duration;//揺れる幅
    public float speed;//下方向に動くスピード
    public float cycle;//揺れるスピード
    private Vector3 start;//スタート地点取得用
    private float time;//デルタタイム積算用

    // Start is called before the first frame update
    void Start()
    {
        this.start = transform.position;
        this.time = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        this.time +=Time.deltaTime;
        // x sways by plus or minus duration with a period of 2π·cycle seconds. y falls steadily
        // from the start point. z is pinned to 0.
        this.transform.position = new Vector3(this.start.x + Mathf.Sin(this.time/this.cycle)*this.duration,
                                                 this.start.y - this.speed*this.time,
                                                 0);
    }
}
