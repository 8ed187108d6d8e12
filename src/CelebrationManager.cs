/*
 * Drives the puppets on the end-of-match celebration stage and the shop stage. Awake builds six
 * puppets from child skin controllers and Celebration components and subscribes to game phase,
 * inventory celebration and shop category events. On SUCCESS or FAILURE, the user and opponents
 * get team skins and win or lose animations. In the shop, the puppet plays the equipped
 * celebration only while the celebration category is open, and m_Animate carries that choice
 * between the two shop handlers.
 */
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CelebrationManager : SingletonMB<CelebrationManager>
{
    /// <summary>
    /// SetOpponents picks entries by enumeration position, expecting sad and Idle at positions 0
    /// and 1 and the victory and dance clips after them.
    /// </summary>
    private Dictionary< CelebrationAnim, string > m_Celebrations = new Dictionary< CelebrationAnim, string >()
    {
        { CelebrationAnim.Sad,      "sad" },
        { CelebrationAnim.Idle,     "Idle" },
        { CelebrationAnim.Victory, "victory" },
         { CelebrationAnim.Chicken,   "dance_01_Chicken" },
        { CelebrationAnim.HipHop,    "dance_02_HipHop" },
        { CelebrationAnim.Robot,     "dance_03_Robot" },
        { CelebrationAnim.Thriller,  "dance_04_Thriller" },
        { CelebrationAnim.Wave,      "dance_05_Wave" },
        { CelebrationAnim.Jump,      "dance_06_Jump" }
    };

    FSMManager      m_FsmManager;
    PlayerManager   m_PlayerManager;
    InventoryManager        m_InventoryManager;

    CelebrationAnim m_UserCelebration;


    [SerializeField] GameObject       m_CelebrationStage;
    [SerializeField] GameObject       m_ShopStage;

    Puppet m_ShopPuppet;

    Puppet m_PlayerPuppet;
    Puppet[] m_OpponnentPuppets;

    bool m_Animate;

    void Awake ()
    {
        // Inactive children are included. Child order decides the roles: index 0 is the user, 1 to
        // 4 are the opponents, and 5 is the shop puppet. Fewer than six of either component throws
        // on indexing.
        var skinControllers = GetComponentsInChildren<PlayerSkinController>( true );
        var anims           = GetComponentsInChildren<Celebration>( true );

        m_PlayerPuppet      = new Puppet( skinControllers[ 0 ], anims[ 0 ] );
        m_OpponnentPuppets  = new Puppet[]
        {
            new Puppet( skinControllers[ 1 ], anims[ 1 ] ),
            new Puppet( skinControllers[ 2 ], anims[ 2 ] ),
            new Puppet( skinControllers[ 3 ], anims[ 3 ] ),
            new Puppet( skinControllers[ 4 ], anims[ 4 ] )
        };
        m_ShopPuppet        = new Puppet( skinControllers[ 5 ], anims[ 5 ] );


        m_FsmManager        = SingletonMB< FSMManager >.Instance;
        m_PlayerManager     = SingletonMB< PlayerManager >.Instance;
        m_InventoryManager  = SingletonMB<InventoryManager>.Instance;

        m_FsmManager.onGamePhaseChanged += GamePhaseChanged;
        m_InventoryManager.OnCelebrationChanged += OnCelebrationChanged;

        SingletonMB< ShopView >.Instance.OnShopCategoryChange += OnShopCategoryChanged;
    }

   
    void Start()
    {
        for(int i=0;i<m_OpponnentPuppets.Length;i++)
            m_OpponnentPuppets[ i ].SkinController.RefreshSkins( false );
        m_PlayerPuppet.SkinController.RefreshSkins( false );
        m_ShopPuppet.SkinController.RefreshSkins( true );
    }

    void OnShopCategoryChanged( ShopView.EShopCategory _Newcategory, ShopView.EShopCategory _Oldcategory )
    {
        ActiveShopPuppet( true );

        // Opening the celebration category plays the equipped celebration; any other category
        // makes the puppet idle.
        m_Animate = _Newcategory == ShopView.EShopCategory.CELEBRATION;
        if ( !m_Animate )
            m_ShopPuppet.Celebration.PlayAnimation( m_Celebrations[CelebrationAnim.Idle] );
        else
        {
            var celebrationAnim = m_InventoryManager.GetCelebration().m_CelebrationAnim;
            m_ShopPuppet.Celebration.PlayAnimation( m_Celebrations[ celebrationAnim ] );
        }
    }

    void OnCelebrationChanged( CelebrationData _Newcelebration )
    {
        // Inventory changes made outside the celebration tab leave the shop puppet untouched.
        if ( !m_Animate )
            return;

        var celebrationAnim = _Newcelebration.m_CelebrationAnim;
        m_ShopPuppet.Celebration.PlayAnimation( m_Celebrations[ celebrationAnim ] );
        
    }


    void GamePhaseChanged( GamePhase _Gamephase )
    {
        // The shop stage is shown only in SHOP and the celebration stage only in SUCCESS or
        // FAILURE; every other phase hides both.
        ActiveShopPuppet( _Gamephase == GamePhase.SHOP );
        ActivateCelebration( _Gamephase == GamePhase.FAILURE || _Gamephase == GamePhase.SUCCESS );

        switch( _Gamephase )
        {
            case GamePhase.SUCCESS:
                DisplayVictory( Team.A );
                break;
            case GamePhase.FAILURE:
                DisplayVictory( Team.B );
                break;
        }
    }

    public void DisplayVictory( Team _Team )
    {
        // The stage is switched on here as well, so callers outside a phase change also get it
        // shown.
        ActivateCelebration(true);

        if ( _Team == Team.A )
        {
            SetUser( true );
            SetOpponents( false );
        }
        else
        {
            SetUser( false );
            SetOpponents( true );
        }
    }

    void SetUser( bool _IsVictory)
    {
        // The user puppet always wears Team A's skin and material, and opponents wear Team B's,
        // whoever won.
        m_PlayerPuppet.SkinController.ActiveSkin(m_PlayerManager.m_TeamASkinIndex);
        m_PlayerPuppet.SkinController.Material = m_PlayerManager.m_TeamAMaterial.m_TeamMat;

        if ( _IsVictory)
        {
            var celebrationAnim = m_InventoryManager.GetCelebration().m_CelebrationAnim;
            m_PlayerPuppet.Celebration.PlayAnimation( m_Celebrations[ celebrationAnim ] );
        }
        else
            m_PlayerPuppet.Celebration.PlayAnimation( m_Celebrations[CelebrationAnim.Sad ]);
    }

    void SetOpponents( bool _IsVictory)
    {
        for( int i = 0; i < m_OpponnentPuppets.Length; i++ )
        {
            m_OpponnentPuppets[ i ].SkinController.ActiveSkin( m_PlayerManager.m_TeamBSkinIndex );
            m_OpponnentPuppets[ i ].SkinController.Material = m_PlayerManager.m_TeamBMaterial.m_TeamMat;

            if( _IsVictory )
            {
                // The integer Random.Range excludes its maximum, so each opponent rolls separately
                // among positions 2 to Count-1: victory or one of the six dances.
                int random = Random.Range( 2, m_Celebrations.Count );
                var anim = m_Celebrations.ElementAt( random ).Value;
                m_OpponnentPuppets[ i ].Celebration.PlayAnimation( anim );
            }
            
            else
            {
                // Rolls 0 or 1, which selects sad or Idle.
                int random = Random.Range( 0, 2  );
                var anim = m_Celebrations.ElementAt( random ).Value;
                m_OpponnentPuppets[ i ].Celebration.PlayAnimation( anim );
            }

        }
    }

    public void ActiveShopPuppet( bool _IsActive )
    {
        m_ShopStage.SetActive( _IsActive );
    }

    public void ActivateCelebration( bool _IsActive)
    {
        for( int i = 0; i < m_OpponnentPuppets.Length; i++ )
        {
            m_CelebrationStage.SetActive( _IsActive );
        }
    }

}
