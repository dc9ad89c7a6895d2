/*
 * Declares the bubble kinds as bit flags, plus the argument record that carries one bubble's kind,
 * text, color, position, scale, source id and debuff value.
 */
using UnityEngine;

/// <summary>
/// The numbers and words that pop over objects (damage, heals, misses, gains).
/// </summary>
public class UEBubbleDecalList
{
    /// <summary>
    /// Flags lets kinds combine: for example a critical heal is BUBBLE_CRITICAL_STRIKE |
    /// BUBBLE_HEAL = 2 | 128 = 130, while BUBBLE_UNKNOWN is 0 with no bit set.
    /// </summary>
    [System.Flags]
    public enum BUBBLE_TYPE
    {
        BUBBLE_UNKNOWN = 0,
        BUBBLE_SKILL_DAMAGE = 1 << 0,
        BUBBLE_CRITICAL_STRIKE = 1 << 1,
        BUBBLE_PIERCE = 1 << 2,
        BUBBLE_BLOCK = 1 << 3,
        BUBBLE_HITMISSED = 1 << 4,
        BUBBLE_IMMUNE = 1 << 5,
        BUBBLE_INVINCIBLE = 1 << 6,
        BUBBLE_HEAL = 1 << 7,
        BUBBLE_BUFF = 1 << 8,
        BUBBLE_GAIN_MONEY = 1 << 9,
    }

    public class BubbleArg
    {
        public BUBBLE_TYPE _type;
        public string _content;
        public Color _col;
        public Vector3 _pos;
        public float _scale;
        public long _idFrom;
        public int debuff;
    }
}
