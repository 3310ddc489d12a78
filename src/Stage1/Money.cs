/*
 * When Charlie Ride Lion touches the coin, raises OnPlayerGetMoneyEventHandler and then hides the
 * coin, so listeners run while it is still active and it is collected once until reactivated.
 */
using UnityEngine;

namespace Stage1
{
    public class Money : MonoBehaviour
    {

        public delegate void OnPlayerGetMoney();
        public static event OnPlayerGetMoney OnPlayerGetMoneyEventHandler;

        void OnTriggerEnter2D(Collider2D target)
        {
            if(target.tag == "Charlie Ride Lion"){

                if(OnPlayerGetMoneyEventHandler != null)
                {
                    OnPlayerGetMoneyEventHandler();
                }


                gameObject.SetActive(false);
            }
        }

    }
}
