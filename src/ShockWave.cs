/*
 * Area knockback centred on a player: the constructor stores radius and strength and fires at once
 * only for the two cohorts listed in its switch, otherwise Activate has to be called. Activate
 * plays a heavy haptic for a human player with vibration enabled, gathers nearby players not on
 * the player's team, bumps them away and plays the matching effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShockWave
{
    private float m_Radius;
    private float m_Strength;
    private Player m_Player;

    public ShockWave(Player _Player, float _Radius = 60f, float _Strength = 70f)
    {
        m_Player = _Player;
        m_Radius = _Radius;
        m_Strength = _Strength;

        switch (DradenoSauce.GetPlayerCohort())
        {
            case "With_AB3_BallShockWave":
            case "With_AB1_AB2_AB3":
                Activate();
                break;
            default:
                break;
        }
    }

    public void Activate()
    {

        if (SingletonMB<UserInfo>.Instance.IsVibration && m_Player.PlayerType == PlayerType.HUMAN)
        {
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Heavy);
        }

        // The radius is squared before the lookup, so the default 60 becomes 3600.
        float _DistanceSqr = Mathf.Pow(m_Radius, 2f);
        List<Player> _allPlayersAround = BehaviourMethods.GetPlayersWithinDistanceFromTarget(m_Player.transform, _DistanceSqr, m_Player.transform);
        _allPlayersAround = BehaviourMethods.RemovePlayersFromTeam(m_Player.Team, _allPlayersAround);

        SingletonMB<PlayerManager>.Instance.BumpPlayersAwayFromTarget(_allPlayersAround, m_Player.transform, m_Strength);
        SingletonMB<FXManager>.Instance.ShockWave(m_Player.transform, m_Radius, m_Player.PlayerType);
    }
}
