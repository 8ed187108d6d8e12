using UnityEngine;
using static Play.SceneKit;

namespace Play
{
    /// <summary>
    /// The player prefab that PlayerManager instantiates twelve times, and the skinned puppet it
    /// shares with the celebration stages.
    /// </summary>
    public static class PlayerPrefab
    {
        public static GameObject Build() => Engine.Prefab(() =>
        {
            GameObject l_CollisionFx = Go("CollisionFx");
            l_CollisionFx.Add<ParticleSystem>();
            l_CollisionFx.Add<SelfDestroy>();

            GameObject l_Root = Go("Player");
            Player l_Player = l_Root.Add<Player>();
            l_Root.Add<PhysicBody>().Set("m_CollisionActive", true).Set("m_RotationActive", true);
            l_Root.GetComponent<SphereCollider>().radius = 8f;
            l_Player.m_MoveSystem = l_Root.Add<MoveSystem>();
            l_Root.Add<DodgeDetector>();
            l_Root.Add<AnimatorController>();
            l_Root.Add<ParticuleDisplayer>().Set("m_Particule", Child<ParticleSystem>("StunFx", l_Root.transform));
            l_Root.Add<PlayerFxController>()
                .Set("m_DirectionArrow", Go("DirectionArrow", l_Root.transform).transform)
                .Set("m_DashJauge", Img("DashJauge", l_Root.transform))
                .Set("m_DashJaugeAnimator", Anim("DashJaugeAnimator", l_Root.transform))
                .Set("m_FxRunning", Child<ParticleSystem>("FxRunning", l_Root.transform))
                .Set("m_FxSprinting", Child<ParticleSystem>("FxSprinting", l_Root.transform))
                .Set("m_FxOverSpeed", Child<ParticleSystem>("FxOverSpeed", l_Root.transform))
                .Set("m_FxBoosting", Child<ParticleSystem>("FxBoosting", l_Root.transform))
                .Set("m_FxCollision", l_CollisionFx);
            Skins(l_Root.transform, "Skin");
            l_Player.m_BallPosition = Go("BallPosition", l_Root.transform, new Vector3(0, 3, 6)).transform;

            GameObject l_Label = Go("Label", l_Root.transform, new Vector3(0, 20, 0));
            l_Label.Add<LookAtCamera>();
            PlayerLabel l_PlayerLabel = l_Label.Add<PlayerLabel>();
            l_PlayerLabel.m_Flag = Img("Flag", l_Label.transform);
            l_PlayerLabel.m_Name = Label("Name", l_Label.transform);
            l_Player.m_Label = l_PlayerLabel;
            return l_Root;
        });

        /// <summary> A puppet: one child skin for each skin id, in id order. </summary>
        public static PlayerSkinController Skins(Transform _Parent, string _Name)
        {
            GameObject l_Root = Go(_Name, _Parent);
            for (int i = 0; i < 3; i++)
            {
                GameObject l_Skin = Go("Skin" + i, l_Root.transform);
                l_Skin.Add<Animator>();
                PlayerSkin l_PlayerSkin = l_Skin.Add<PlayerSkin>();
                l_PlayerSkin.m_SkinID = i;
                l_PlayerSkin.Set("m_SkinColor", l_Skin.Add<SkinnedMeshRenderer>());
            }
            return l_Root.Add<PlayerSkinController>();
        }
    }
}
