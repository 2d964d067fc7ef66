/*
 * Empty MonoBehaviour that adds no behavior of its own when attached.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgTG : MonoBehaviour {

    
};
