/*
 * Fakes shadows on devices without shadow support by placing instances of a loaded prefab on the
 * ground under players and a ball. The static setup calls work as a set: changeLight and
 * setReceiver adjust lights and ground, setCaster and setBallCaster spawn shadow instances, and
 * terminate destroys them. Each instance follows its target in Update through the shared prefab
 * and ball-transform fields. When shadows are supported, every static method returns at once, and
 * because the prefab is then never loaded, Update does nothing either.
 */
using UnityEngine;
using System;

public class PlaneShadow : MonoBehaviour
{
    private static int RENDER_QUEUE_GEOMETRY = 2000;
    /// <summary>
    /// Gives 1990, ahead of the default geometry queue, so the receiver ground draws before other
    /// opaque objects.
    /// </summary>
    private static int GROUND_RENDER_QUEUE = RENDER_QUEUE_GEOMETRY - 10;
    private static string PREFAB_PATH = "Scene/CutScene/Prefab/PlaneShadow";
    private static string BALL_SHADOW_NAME = "BallShadow";
    private static float BALL_SCALE_FACTOR = 0.5f;
    private static float DROP_COORD_Y = 0.0f;

    private static UnityEngine.Object sPlaneShadowPrefab = null;
    private static Transform sBallTransform = null;
    private Transform m_playerRoot = null;

    // ハードシャドウを使用するか
    private static bool m_isUseHardShadow = SystemInfo.supportsShadows;

    public static void changeLight()
    {
        if (m_isUseHardShadow)
        {
            return;
        }

        UnityEngine.Object[] lights = GameObject.FindObjectsOfType(typeof(Light));

        foreach (Light target in lights)
        {
            target.renderMode = LightRenderMode.ForceVertex;
        }
    }

    /// <summary>
    /// Matches by exact name over the active GameObjects and changes only the first material of
    /// each match's renderer.
    /// </summary>
    public static void setReceiver(string objectName)
    {
        if (m_isUseHardShadow)
        {
            return;
        }

        UnityEngine.Object[] geometries = GameObject.FindObjectsOfType(typeof(GameObject));
        foreach (UnityEngine.Object geometry in geometries)
        {
            if (geometry.name.Equals(objectName))
            {
                GameObject target = geometry as GameObject;
                Material[] mats = target.GetComponent<Renderer>().materials;
                mats[0].renderQueue = GROUND_RENDER_QUEUE;
            }
        }
    }

    public static void setBallCaster(string objectName)
    {
        if (m_isUseHardShadow)
        {
            return;
        }

        GameObject geometry = GameObject.Find(objectName);
        if (geometry != null)
        {
            // The ball shadow isn't parented; Update moves it under sBallTransform, and its fixed
            // name is how Start and Update tell it from player shadows. Nothing happens when no
            // object has that name.
            GameObject ballInst = Instantiate(loadPrefab()) as GameObject;
            ballInst.name = BALL_SHADOW_NAME;
            ballInst.transform.localScale = ballInst.transform.localScale * BALL_SCALE_FACTOR;

            sBallTransform = geometry.transform;
        }
    }

    // 影の設定
    public static void setCaster(GameObject player)
    {
        if (m_isUseHardShadow)
        {
            return;
        }

        if (player == null)
        {
            return;
        }

        GameObject inst = Instantiate(loadPrefab()) as GameObject;
        // Parenting happens before Start runs, which looks up the player's root under this parent.
        inst.transform.SetParent(player.transform);
    }

    public static void terminate()
    {
        if (m_isUseHardShadow)
        {
            return;
        }

        // Clearing the prefab also makes the Update of any remaining instance return early.
        if (sPlaneShadowPrefab != null)
        {
            var items = FindObjectsOfType(typeof(PlaneShadow));
            foreach (PlaneShadow item in items)
            {
                Destroy(item.gameObject);
            }

            sPlaneShadowPrefab = null;
            sBallTransform = null;
        }
    }

    private static UnityEngine.Object loadPrefab()
    {
        if (m_isUseHardShadow)
        {
            return null;
        }

        if (sPlaneShadowPrefab == null)
        {
            sPlaneShadowPrefab = Resources.Load(PREFAB_PATH);
        }

        return sPlaneShadowPrefab;
    }

    void Start()
    {
        if (m_isUseHardShadow)
        {
            return;
        }

        // Any shadow not named as the ball records the avatar root, trying PlayerAvatar/root and
        // then root; it stays null if neither exists.
        if (!name.Equals(BALL_SHADOW_NAME))
        {
            Transform tra = transform.parent.FindChild("PlayerAvatar/root");
            if (tra == null)
            {
                tra = transform.parent.FindChild("root");
            }
            m_playerRoot = tra;
        }
    }

    public void Update()
    {
        if (sPlaneShadowPrefab == null)
        {
            return;
        }

        if (name.Equals(BALL_SHADOW_NAME))
        {
            if (sBallTransform != null)
            {
                Vector3 pos = sBallTransform.position;
                // Drops the position to ground height while keeping the ball's x and z.
                pos.y = DROP_COORD_Y;
                transform.position = pos;
            }
        }
        else
        {
            if (transform.parent != null)
            {
                Vector3 pos = transform.parent.transform.position;
                pos.y = DROP_COORD_Y;

                if (m_playerRoot != null)
                {
                    // The root's x and z replace the parent's, so the shadow follows the root even
                    // when it moves away from the parent position.
                    pos.x = m_playerRoot.position.x;
                    pos.z = m_playerRoot.position.z;
                }
                transform.position = pos;
            }

        }
    }
}
