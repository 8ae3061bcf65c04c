/*
 * When an object tagged Player enters the trigger, it gets the clone capacity and the first
 * analysis panel appears. Seven seconds later that panel is flagged Disabled and the second panel
 * is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObtainCloneUpgrade : MonoBehaviour {

    public GameObject upgradeAnalysis00;
    public GameObject upgradeAnalysis01;

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.tag == "Player") {
            collision.gameObject.GetComponent<PlayerComponent>().hasCloneCapacity = true;

            StartCoroutine(AnalysePlayerClone());
            upgradeAnalysis00.SetActive(true);
        }
    }

    IEnumerator AnalysePlayerClone() {
        yield return new WaitForSeconds(7f);
        upgradeAnalysis00.GetComponent<UpgradeAnalysisComponent>().Disabled = true;
        upgradeAnalysis01.SetActive(true);
    }
}
