using UnityEngine;

/// <summary>
/// 골드 단위 표시: up to a million the amount is shown in full with separators, above it with
/// the unit K, M or B and one decimal (for example 2,500,000 shows as 2.5M).
/// </summary>
public class UnitChangeMN : MonoBehaviour
{
    static readonly string[] _unit = { "K", "M", "B" };

    void Awake()
    {
        GameData.Instance._unitChangeMN = this;
    }

    public string ChangeUnit(long value)
    {
        if (value > -1000000 && value < 1000000)
        {
            return string.Format("{0:n0}", value);
        }

        double shown = value / 1000d;
        int unit = 0;
        while (unit < _unit.Length - 1 && (shown >= 1000d || shown <= -1000d))
        {
            shown /= 1000d;
            unit++;
        }
        return (System.Math.Truncate(shown * 10d) / 10d).ToString("0.#") + _unit[unit];
    }
}
