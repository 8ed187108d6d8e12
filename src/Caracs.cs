/*
 * Carac maps a difficulty onto a min-max range linearly, reversing direction when low values are
 * the strong ones. CaracManager only stores the defence and attack arrays it is given.
 */
using UnityEngine;

public class Carac
{
    float m_Min, m_Max, m_Average, m_Step;
    bool m_IsHighValueStrong = true;

    public Carac( float _Min, float _Max, float _Average, float _Step, bool _IsHighValueStrong )
    {
        m_Min = _Min;
        m_Max = _Max;
        m_Average = _Average;
        m_Step = _Step;
        m_IsHighValueStrong = _IsHighValueStrong;
    }

    public float Value( float _Difficulty = .5f )
    {
        // Example with min 2, max 10 and difficulty 0.25: the high-is-strong case gives 8*0.25+2 =
        // 4, and the other case gives 8*0.75+2 = 8. A difficulty outside 0 to 1 extrapolates past
        // the range.
        return m_IsHighValueStrong ?
            ( ( m_Max - m_Min ) * _Difficulty + m_Min ) :
            ( ( m_Max - m_Min ) * ( 1 - _Difficulty ) + m_Min );
    }
}

public class CaracManager
{
    Carac[] m_DefCaracs;
    Carac[] m_AtkCaracs;

    public CaracManager( Carac[] _DefCaracs, Carac[] _AtkCaracs )
    {
        m_DefCaracs = _DefCaracs;
        m_AtkCaracs = _AtkCaracs;
    }
}
