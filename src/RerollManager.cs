/*
 * Holds one flag. The tests expect no shots while isRolling is true.
 */
using UnityEngine;

public class RerollManager : MonoBehaviour
{
    public bool isRolling;
}
