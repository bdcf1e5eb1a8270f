/*
 * Toggles a city-attack visual built from two optional objects and an array of extra objects.
 * InitStartAnimationCity hides both objects and then deactivates this component's own object.
 * ShowCityAttack turns on only the two named objects, while HideCityAttack turns off those two and
 * every non-null entry of CityAttacks.
 */
using UnityEngine;

public class StartAnimationCity : MonoBehaviour
{
    public GameObject CityAttackObj1, CityAttackObj2;

    public GameObject[] CityAttacks;

    public void InitStartAnimationCity()
    {
        if (CityAttackObj1 != null)
        {
            CityAttackObj1.SetActive(false);
        }
        if (CityAttackObj2 != null)
        {
            CityAttackObj2.SetActive(false);
        }

        this.gameObject.SetActive(false);
    }

    public void ShowCityAttack()
    {
        if (CityAttackObj1 != null)
        {
            CityAttackObj1.SetActive(true);
        }

        if (CityAttackObj2 != null)
        {
            CityAttackObj2.SetActive(true);
        }
    }

    public void HideCityAttack()
    {
        if (CityAttackObj1 != null)
        {
            CityAttackObj1.SetActive(false);
        }
        if (CityAttackObj2 != null)
        {
            CityAttackObj2.SetActive(false);
        }

        // Null entries are skipped, but the array itself must be assigned.
        for (int i = 0; i < CityAttacks.Length; i++)
        {
            if (CityAttacks[i] != null)
            {
                CityAttacks[i].SetActive(false);
            }
        }
    }
}
