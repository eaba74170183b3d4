/*
 * Declares an empty MonoBehaviour component type with no fields or methods.
 */
using UnityEngine;

public class CivilianPetrol : MonoBehaviour
{
}
