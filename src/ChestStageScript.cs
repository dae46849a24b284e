/*
 * Once startBlockedMode is called, this waits 2 seconds and gathers every blockTag object. After
 * one more second it sweeps forward and then backward through them without end. Each block holding
 * a chest is raised for blockedTime seconds and lowered before the sweep moves on. The array is
 * captured only once, so blocks tagged later are not swept. With no blocks the coroutine simply
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChestStageScript : MonoBehaviour
{
    GameObject[] blocksArray;
    public void startBlockedMode()
    {
        // The 2 here is how long each block stays raised; it is separate from the fixed 2-second
        // start delay.
        StartCoroutine(blockRiseAndFall(2f));
        Debug.Log("Block MODU ACILDI ....");
    }

    IEnumerator blockRiseAndFall(float blockedTime)
    {
        yield return new WaitForSeconds(2);
        blocksArray = GameObject.FindGameObjectsWithTag("blockTag");

        yield return new WaitForSeconds(1);
        Debug.Log("LENGTH :" + blocksArray.Length);
        for (int i = 0; i < blocksArray.Length; i++)
        {
            if (blocksArray[i].GetComponent<BlockControllerScript>().isContainChest)
            {
                blocksArray[i].GetComponent<BlockControllerScript>().blockRiseUp = true;
                yield return new WaitForSeconds(blockedTime);
                blocksArray[i].GetComponent<BlockControllerScript>().blockRiseUp = false;
            }
            // At the last index the backward sweep starts on that same block, so the end block is
            // raised twice in a row. With a single block, the reset makes i 1, which fails the
            // loop test, so only one round trip runs.
            if (i == blocksArray.Length - 1)
            {

                for (int j = i; j >= 0; j--)
                {
                    if (blocksArray[j].GetComponent<BlockControllerScript>().isContainChest)
                    {
                        blocksArray[j].GetComponent<BlockControllerScript>().blockRiseUp = true;
                        yield return new WaitForSeconds(blockedTime);
                        blocksArray[j].GetComponent<BlockControllerScript>().blockRiseUp = false;
                    }
                    if (j == 0)
                    {
                        // Resetting i to 0 here, followed by the loop's increment, makes the next
                        // forward pass start from index 1. The frame's wait keeps a pass with no
                        // bound block from spinning forever.
                        i = 0;
                        yield return null;
                    }
                }
            }
        }
    }
}
