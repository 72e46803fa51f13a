/*
 * Pulses a transform every frame: startEffect snapshots the current scale and euler angles, Update
 * steps working copies and writes them back, and stopEffect restores the snapshot. Start runs with
 * effect_type, which defaults to SCALE since nothing assigns it earlier. SCALE grows and shrinks x
 * and y between fixed bounds, SCALE_ROTATION also swings the z rotation, and ROTATION only
 * rewrites the stored values. Steps are applied per frame, so speed follows the frame rate.
 */
using UnityEngine;

public class EffectTransform : MonoBehaviour {

    //初始值暂存
    private float scale_x_org;
    private float scale_y_org;
    private float scale_z_org;
    private float rotation_x_org;
    private float rotation_y_org;
    private float rotation_z_org;
     
    //缩放最大最小值
    private float m_max_scale_x = 1.3f;
    private float m_max_scale_y = 1.3f;
    private float m_max_scale_z = 1.3f;
    private float m_min_scale_x = 1f;
    private float m_min_scale_y = 1f;
    private float m_min_scale_z = 1f;
    //每频率缩放值
    private float m_scale_step = 0.01f;

    //旋转
    private float m_max_rotation_x = 20f;
    private float m_max_rotation_y = 20f;
    private float m_max_rotation_z = 20f;
    //每频率旋转速率
    private float m_rotation_step = 1f;


    private float scale_x;
    private float scale_y;
    private float scale_z;
    private float rotation_x;
    private float rotation_y;
    private float rotation_z;

    private bool isEffect = false;
    private Transform hostTransform;

    //动画类型
    private EFFECT_TYPE effect_type;
    public enum EFFECT_TYPE
    {
        //场景缩放
        SCALE,
        //场景缩放及旋转
        SCALE_ROTATION,
        //场景旋转
        ROTATION
    }
	// Use this for initialization
	void Start () {
        hostTransform = this.gameObject.transform;
        startEffect(effect_type);
	}
    //开启动画效果
    public void startEffect(EFFECT_TYPE type) {
        // Needs hostTransform from Start. The step fields are not reset, so a restart continues in
        // the direction the last run left.
        effect_type = type;
        scale_x_org = hostTransform.localScale.x;
        scale_y_org = hostTransform.localScale.y;
        scale_z_org = hostTransform.localScale.z;
        rotation_x_org = hostTransform.eulerAngles.x;
        rotation_y_org = hostTransform.eulerAngles.y;
        rotation_z_org = hostTransform.eulerAngles.z;
        scale_x = hostTransform.localScale.x;
        scale_y = hostTransform.localScale.y;
        scale_z = hostTransform.localScale.z;
        rotation_x = hostTransform.eulerAngles.x;
        rotation_y = hostTransform.eulerAngles.y;
        rotation_z = hostTransform.eulerAngles.z;

        isEffect = true;
    }
    //停止动画效果
    public void stopEffect() {
        hostTransform.localScale = new Vector3(scale_x_org, scale_y_org, scale_z_org);
        hostTransform.eulerAngles = new Vector3(rotation_x_org, rotation_y_org, rotation_z_org);
        isEffect = false;
    }
    
	// Update is called once per frame
	void Update () {
        if (isEffect)
        {
            switch (effect_type)
            {
                case EFFECT_TYPE.SCALE:
                    scale_x += m_scale_step;
                    scale_y += m_scale_step;
                    // Bounds are absolute and checked after the step. From 1.0 at 0.01 per frame,
                    // x passes 1.3 near 1.31 and reverses, overshooting each bound by one step. A
                    // scale that starts above 1.3 just flips direction every frame.
                    if (scale_x > m_max_scale_x || scale_x < m_min_scale_x)
                    {
                        m_scale_step *= -1;
                    }
                    break;
                case EFFECT_TYPE.SCALE_ROTATION:
                    scale_x += m_scale_step;
                    scale_y += m_scale_step;
                    if (scale_x > m_max_scale_x || scale_x < m_min_scale_x)
                    {
                        m_scale_step *= -1;
                    }
                    rotation_z += m_rotation_step ;
                    // eulerAngles.z is read in the range 0 to 360. From 0 the angle swings to
                    // about plus or minus 21, while an object starting at 350 degrees reverses
                    // every frame.
                    if (Mathf.Abs(rotation_z) > m_max_rotation_z)
                    {
                        m_rotation_step *= -1;
                    }
                    break;
                case EFFECT_TYPE.ROTATION:
                    break;
            }
            // scale_z and rotation_x and rotation_y are only copied back, so they keep their
            // starting values.
            hostTransform.localScale = new Vector3(scale_x, scale_y, scale_z);
            hostTransform.eulerAngles = new Vector3(rotation_x, rotation_y, rotation_z);            
        }
	}
}
