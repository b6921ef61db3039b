/*
 * Lives on the bird's animated child: Move exists as an animation event target, and loss of
 * visibility is forwarded to the parent BirdController.
 */
using UnityEngine;

public class BirdBob : MonoBehaviour { // 是animation对应的控制脚本
    public BirdBob() { }
    BirdController birdController;

    public void Move()
    {
        // 在动画播放器里添加事件，里面都是空的，保留它
    }
    void Start () {
        birdController = transform.parent.GetComponent<BirdController>();
    }
    void OnBecameInvisible()
    {
        birdController.OnBecameInvisible();
    }
    void Update () {
	}
}
