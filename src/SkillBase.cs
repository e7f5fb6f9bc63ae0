/*
 * Empty MonoBehaviour base for skills; HintBase derives from it, and it adds no state or
 * behaviour.
 */
using UnityEngine;
public class SkillBase : MonoBehaviour
{

}
