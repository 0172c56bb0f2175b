/*
 * Empty marker component; Car finds it among its children and gives its transform to CameraFollow.
 */
using UnityEngine;

namespace RENTALIO
{
    public class CarCoM : MonoBehaviour
    {

    }
}
