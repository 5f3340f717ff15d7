/*
 * Flies a bullet effect in a straight line through isometric space: ActiveBullet sets endpoints,
 * duration and callback and tilts the sprite, Update interpolates by age, and OnBulletDead snaps
 * to the target, hides it and fires the callback once.
 */
using UnityEngine;


using Assets.UltimateIsometricToolkit.Scripts.Core;

public class Bullet : FightFxBase
{
   
	float m_lifetime;
    Vector3 m_src = Vector3.zero;
    Vector3 m_dst = Vector3.zero;
    System.Action m_callback;
    float m_age_time;

    public void ActiveBullet(Vector3 src, Vector3 dst, float lifetime, System.Action callback)
    {
        m_src = src;
        m_dst = dst;
        m_lifetime = lifetime;
        m_age_time = 0;
        m_callback = callback;

        SetBulletRotate();
    }

    void SetBulletRotate()
    {
        Vector3 src_e = GameUtils.IsoPositionToScreenPosition(m_src);
        Vector3 dst_e = GameUtils.IsoPositionToScreenPosition(m_dst);

        Vector3 direction = dst_e - src_e;
        transform.GetChild(0).localEulerAngles = new Vector3(0, 0, Vector3.Angle(Vector3.right, direction));
    }

	void Update () 
    {
        if(gameObject.activeSelf)
        {
            // Age is tested before it grows, so a lifetime of 0 ends the bullet at once without
            // dividing by zero; a lifetime of 0.5 at age 0.25 puts it halfway.
            if (m_age_time >= m_lifetime)
            {
                OnBulletDead();
            }
            else
            {
                m_cur_iso_trans.Position = m_src + (m_dst - m_src) * (m_age_time / m_lifetime);
            }

            m_age_time += Time.deltaTime;
        }
	}

    void OnBulletDead()
    {
        m_age_time = 0;
        m_lifetime = 0;
        m_cur_iso_trans.Position = m_dst;
        gameObject.SetActive(false);
		if (m_callback != null) 
		{
			m_callback ();
            m_callback = null;
		}
    }

}
