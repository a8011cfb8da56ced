/*
 * Builds one player's avatar model from its avatar information in seven steps, each run by
 * buildMain with progress held in a BuildWork. Setup must come first and moves the state to READY.
 * BuildModel then runs all steps at once, while BuildModelAsync runs them as a coroutine on the
 * shared AvatarGenerator, yielding after about 50 ms of work. A BuildModel call during an async
 * build stops the coroutine and finishes the same work from its current step, and once BUILT the
 * uniform methods rebuild the body atlas texture from the stored skin and number textures.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace PlayerAvatar
{
    /// <summary>
    /// アバターインスタンス(モデルの構築と更新を行う)
    /// </summary>
    public class AvatarObject : MonoBehaviour
    {
        /// <summary>
        /// 構築進行状況
        /// </summary>
        private enum BuildState
        {
            /// <summary>
            /// 準備無し
            /// </summary>
            NONE,

            /// <summary>
            /// 準備完了
            /// </summary>
            READY,

            /// <summary>
            /// 構築中
            /// </summary>
            BUILDING,

            /// <summary>
            /// 構築完了
            /// </summary>
            BUILT
        }

        /// <summary>
        /// Per-build progress: step runs from 1 to 7 and 0 means done. The renderers found in steps
        /// 1 to 3 and the merge result are read by later steps.
        /// </summary>
        [Serializable]
        private class BuildWork
        {
            /// <summary>
            /// Set when the avatar info asks for a dummy player or when the hair or head mesh can't
            /// be found; dummy meshes and textures are then used.
            /// </summary>
            public bool useDummyModel;
            /// <summary>
            /// True while the sign-up tutorial event flag is unset; passed to the hair, head, face
            /// and hair texture loaders.
            /// </summary>
            public bool tutorial_flag;
            public SkinnedMeshRenderer hairRenderer;
            public SkinnedMeshRenderer headRenderer;
            public SkinnedMeshRenderer bodyRenderer;
            public AvatarGenerator.MergeResult result;
			public int step = 1;
        }

        private AvatarInfomation m_avatarInfo = null;

        private Texture2D m_skinTex = null;
        private Texture2D m_numberTex = null;
        /// <summary>
        /// The previous atlas is passed back into each CreateAtlasBodyTexture call and replaced by
        /// the returned one.
        /// </summary>
        private Texture2D m_bodyAtrasTex = null;

        /// <summary>
        /// Renderer in this object's children that receives the merged mesh; Visible and step 7
        /// toggle it.
        /// </summary>
        private SkinnedMeshRenderer m_packRenderer = null;
        private Animation m_animation = null;
        private BuildState m_buildState = BuildState.NONE;

        private BuildWork m_buildAsyncWork = null;
        /// <summary>
        /// Held together with m_buildAsyncWork so BuildModel can stop the coroutine and take over
        /// its work, and RequestStartAsyncCoroutine can start it again.
        /// </summary>
        private IEnumerator m_buildAsync = null;
        /// <summary>
        /// Comes from IsUniqueBodyModel; when true, step 5 and both uniform methods leave the body
        /// texture alone.
        /// </summary>
        private bool m_useOriginalBody = false;
        /// <summary>
        /// 構築済みか取得
        /// </summary>
        public bool IsBuilt { get { return m_buildState == BuildState.BUILT; } }
        private bool m_visible = true;

        /// <summary>
        /// 可視設定
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                // Stored even when there is no renderer yet; step 7 applies it once the build
                // finishes.
                m_visible = value;
                if (m_packRenderer != null)
                {
                    m_packRenderer.enabled = m_visible;
                }
            }
        }

        /// <summary>
        /// アニメーションコンポーネントの取得
        /// </summary>
        public Animation Animation { get { return m_animation; } }

        private AvatarGenerator.ModelId m_modelId = new AvatarGenerator.ModelId();
        internal AvatarGenerator.ModelId ModelId { get { return m_modelId; } }

        /// <summary>
        /// 初期化
        /// </summary>
        void Awake()
        {
        }

        /// <summary>
        /// Takes visibility, build state and the skin and number textures from src; the renderer is
        /// this copy's own, which holds the mesh copied with it, so a built copy can be shown, hidden
        /// and given a new uniform. Its body atlas is made anew at its first uniform update.
        /// </summary>
        internal void CopyAvatarData(AvatarObject src, AvatarInfomation info)
        {
            if (src != null)
            {
                // Setup runs first because it resets the state to READY; the copied state then
                // overwrites that.
                Setup(info);
                m_visible = src.m_visible;
                m_buildState = src.m_buildState;
                m_packRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
                m_skinTex = src.m_skinTex;
                m_numberTex = src.m_numberTex;
            }
        }

        /// <summary>
        /// Required before any build, because with state NONE both build methods do nothing.
        /// Calling it again resets the state to READY.
        /// </summary>
        internal void Setup(AvatarInfomation info)
        {
            m_avatarInfo = info;
            m_modelId = new AvatarGenerator.ModelId(info);
            m_useOriginalBody = info.IsUniqueBodyModel;
            m_animation = GetComponent<Animation>();
            m_buildState = BuildState.READY;
        }

        internal void BuildModel()
        {
            BuildWork work = null;
            switch (m_buildState)
            {
                case BuildState.READY:
                    work = new BuildWork();
                    break;

                // Takes over the half-done work: if the coroutine had finished step 3, the loop
                // below runs steps 4 to 7 now.
                case BuildState.BUILDING:
                    AvatarGenerator.Instance.StopAsyncCoroutine(m_buildAsync);
                    m_buildAsync = null;

                    work = m_buildAsyncWork;
                    m_buildAsyncWork = null;
                    break;

                case BuildState.BUILT:
                    break;

                default:
                    break;
            }

            if (work != null)
            {
                m_buildState = BuildState.BUILDING;

                // Each call advances step by one until step 7 sets it to 0.
                do
                {
                    buildMain(work);
                }
                while (work.step > 0);

                m_buildState = BuildState.BUILT;
            }
        }

        internal void BuildModelAsync()
        {
            // Only READY starts a build, so repeated calls while building or built are ignored.
            switch (m_buildState)
            {
                case BuildState.READY:
                    m_buildAsync = buildModelAsync();
                    AvatarGenerator.Instance.StartAsyncCoroutine(m_buildAsync);
                    break;

                case BuildState.BUILDING:
                case BuildState.BUILT:
                    break;

                default:
                    break;
            }
        }

        private IEnumerator buildModelAsync()
        {
            float time_slice = Time.realtimeSinceStartup;

            m_buildState = BuildState.BUILDING;
            m_buildAsyncWork = new BuildWork();

            while (true)
            {
                buildMain(m_buildAsyncWork);

                // Yields a frame once more than 0.05 s of real time has passed since the last
                // yield; if each step took 20 ms, it would yield after step 3 at 60 ms.
                if (Time.realtimeSinceStartup - time_slice > 0.05f)
                {
                    yield return null;
                    time_slice = Time.realtimeSinceStartup;
                }

                // Unity's overloaded comparison is true once this component is destroyed, so the
                // build ends if the object went away while waiting.
                if (this == null)
                {
                    break;
                }

                // Clearing both fields marks the coroutine as finished, so
                // RequestStartAsyncCoroutine won't start it again.
                if (m_buildAsyncWork.step <= 0)
                {
                    m_buildAsync = null;
                    m_buildAsyncWork = null;
                    m_buildState = BuildState.BUILT;
                    break;
                }
            }
        }

        /// <summary>
        /// 構築処理を1ステップ進める
        /// </summary>
        private void buildMain(BuildWork build)
        {
            AvatarGenerator generator = AvatarGenerator.Instance;

            switch (build.step)
            {
                case 1:
                    build.tutorial_flag = !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SIGN_UP");
                    build.useDummyModel = m_avatarInfo.m_dummyPlayer;
                    // PackMeshへの参照
                    m_packRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
                    if (!build.useDummyModel)
                    {
                        GameObject goHair = generator.LoadHairModel(m_avatarInfo.hairMesh, build.tutorial_flag);
                        if (goHair != null)
                        {
                            build.hairRenderer = goHair.GetComponentInChildren<SkinnedMeshRenderer>();
                        }
                        // A missing hair mesh switches to dummies, which also makes step 2 skip
                        // the head.
                        if (build.hairRenderer == null)
                        {
                            build.useDummyModel = true;
                        }
                    }
                    build.step++;
                    break;

                case 2:
                    if (!build.useDummyModel)
                    {
                        GameObject goHead = generator.LoadHeadModel(m_avatarInfo.headMesh, build.tutorial_flag);
                        if (goHead != null)
                        {
                            build.headRenderer = goHead.GetComponentInChildren<SkinnedMeshRenderer>();
                        }
                        if (build.headRenderer == null)
                        {
                            build.useDummyModel = true;
                        }
                    }
                    build.step++;
                    break;

                case 3:
                    // The body mesh is loaded even for dummy avatars; only hair and head have
                    // dummy versions.
                    GameObject goBody = generator.LoadBodyModel(m_avatarInfo.bodyMesh, m_avatarInfo.playerType);
                    if (goBody == null)
                    { // レガシー用データ対策
                        goBody = generator.LoadBodyModel(0, m_avatarInfo.playerType);
                    }
                    build.bodyRenderer = goBody.GetComponentInChildren<SkinnedMeshRenderer>();
                    build.step++;
                    break;

                case 4:
                    // 身体パーツをマージする
                    if (build.useDummyModel)
                    {
                        // Dummies replace both parts even when one of them loaded in steps 1 or 2.
                        build.hairRenderer = generator.HairDummyModel.GetComponentInChildren<SkinnedMeshRenderer>();
                        build.headRenderer = generator.HeadDummyModel.GetComponentInChildren<SkinnedMeshRenderer>();
                    }
                    // The material index tops in the merge result say which of the pack renderer's
                    // materials steps 5 to 7 texture.
                    build.result = generator.MergeMesh(m_packRenderer, build.bodyRenderer, build.headRenderer, build.hairRenderer, m_useOriginalBody);
                    build.step++;
                    break;

                case 5:
                    if (!m_useOriginalBody)
                    {
                        // For dummies the skin texture isn't loaded, so m_skinTex keeps its
                        // current value, which is null on a fresh object.
                        if (!build.useDummyModel)
                        {
                            m_skinTex = generator.LoadSkinTexture(m_avatarInfo);
                        }
                        m_numberTex = generator.LoadNumberTexture(m_avatarInfo);
                        m_bodyAtrasTex = generator.CreateAtlasBodyTexture(m_bodyAtrasTex, m_skinTex, m_numberTex, m_avatarInfo);
                        Material bodyMat = m_packRenderer.materials[build.result.bodyMaterialTop];
                        bodyMat.mainTexture = m_bodyAtrasTex;
                    }
                    build.step++;
                    break;

                case 6:
                    Texture faceTex;
                    if (!build.useDummyModel)
                    {
                        faceTex = generator.LoadFaceTexture(m_avatarInfo, build.tutorial_flag);
                    }
                    else
                    {
                        faceTex = generator.FaceDummyTexture;
                    }
                    Material faceMat = m_packRenderer.materials[build.result.headMaterialTop];
                    faceMat.mainTexture = faceTex;   // 顔
                    build.step++;
                    break;

                case 7:
                    Texture hairTex;
                    if (!build.useDummyModel)
                    {
                        hairTex = generator.LoadHairTexture(m_avatarInfo, build.tutorial_flag);
                    }
                    else
                    {
                        hairTex = generator.HairDummyTexture;
                    }
                    Material hairMat = m_packRenderer.materials[build.result.hairMaterialTop];
                    hairMat.mainTexture = hairTex;   // 髪
                    // The hair texture doubles as the emission map.
                    hairMat.SetTexture("_EmissionMap", hairTex);
                    m_packRenderer.enabled = m_visible;

                    // 0 ends both the synchronous loop and the coroutine.
                    build.step = 0;
                    break;
            }
        }

        private void OnDestroy()
        { }

        /// <summary>
        /// 保留中の非同期構築を開始する
        /// </summary>
        internal void RequestStartAsyncCoroutine(AvatarGenerator generator)
        {
            // Restarting the same enumerator resumes where it left off, since its step and time
            // values live in it and in m_buildAsyncWork.
            if (m_buildAsync != null)
            {
                generator.StartAsyncCoroutine(m_buildAsync);
            }
        }

        /// <summary>
        /// 体操服を更新する
        /// </summary>
        internal void UpdateUniform()
        {
            // Only built avatars without a unique body have an atlas to rebuild. It is rebuilt
            // from m_avatarInfo with the kept skin and number textures and set on the renderer's
            // first material.
            if (!IsBuilt)
            {
                return;
            }

            if (m_useOriginalBody)
            {
                return;
            }

            m_bodyAtrasTex = AvatarGenerator.Instance.CreateAtlasBodyTexture(m_bodyAtrasTex, m_skinTex, m_numberTex, m_avatarInfo);
            m_packRenderer.material.mainTexture = m_bodyAtrasTex;
        }

        /// <summary>
        /// 体操服の番号を更新する
        /// </summary>
        internal void UpdateUniformNumber()
        {
            if (!IsBuilt)
            {
                return;
            }

            if (m_useOriginalBody)
            {
                return;
            }

            // Unlike UpdateUniform, this reloads the number texture first and then rebuilds the
            // atlas the same way.
            m_numberTex = AvatarGenerator.Instance.LoadNumberTexture(m_avatarInfo);
            m_bodyAtrasTex = AvatarGenerator.Instance.CreateAtlasBodyTexture(m_bodyAtrasTex, m_skinTex, m_numberTex, m_avatarInfo);
            m_packRenderer.material.mainTexture = m_bodyAtrasTex;
        }
    }
}
