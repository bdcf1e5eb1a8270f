/*
 * Only holds three public NGUI labels named for resources; it has no behaviour.
 */
using UnityEngine;

public class WatchTowerDetailTitleItemSupport : MonoBehaviour {
   public UILabel URANIUM;
   public UILabel ELECTRIC;
   public UILabel OIL;
}
