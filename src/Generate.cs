/*
 * Spawns buildings on a timer from a queue of randomly picked prefabs and stops once the game is
 * over. Start fills the queue with Array_Size picks. Each spawn dequeues one and enqueues a fresh
 * pick, so the queue length stays at Array_Size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Generate : MonoBehaviour {
    public int Array_Size = 7;

    public GameObject PredioPrefab1;
    public GameObject PredioPrefab2;
    public GameObject PredioPrefab3;
    public GameObject PredioPrefab4;
    public GameObject PredioPrefab5;
    public GameObject PredioPrefab6;
    public GameObject PredioPrefab7;

    public float SpawnRate = 2f;
    private float TimeSinceLastSpawned;
    public float spawnXposition = 10f;

    /// <summary>
    /// The entries are prefab references, and since picks are random the same prefab can appear
    /// more than once.
    /// </summary>
    private Queue<GameObject> Predios = new Queue<GameObject>();

    private GameObject currentPredio;
    private Vector2 ObjectPoolPosition = new Vector2(-15, -20);
    private GameObject clone;
    private int sorteiaObjeto;

    private void Start() {
        for(int i = 0; i < Array_Size; i++) {
            InsereAleatorio();
        }
    }

    private void Update() {
        TimeSinceLastSpawned += Time.deltaTime;
        if (GameController.instance.GameOver == false && TimeSinceLastSpawned >= SpawnRate) {
            TimeSinceLastSpawned = 0;
            currentPredio = Predios.Dequeue();
            // An object that has already moved left past x = -13 is reused by moving it to
            // spawnXposition at its own height. Otherwise a copy is instantiated there.
            if (currentPredio.transform.position.x < -13) {
                currentPredio.transform.position = new Vector2(spawnXposition, currentPredio.transform.position.y);
                InsereAleatorio();
            }
            else {
                clone = Instantiate(currentPredio, new Vector2(spawnXposition, currentPredio.transform.position.y), Quaternion.identity);
                // Each clone is removed after 8 seconds, whether or not it has left the screen.
                Destroy(clone, 8f);
                InsereAleatorio();
            }
        }
    }

    private void InsereAleatorio() {
        // The integer overload of Random.Range excludes its upper bound, so picks run from 1 to 7,
        // one for each prefab field.
        sorteiaObjeto = Random.Range(1, 8);
        switch(sorteiaObjeto) {
            case 1:
                Predios.Enqueue(PredioPrefab1);
                break;
            case 2:
                Predios.Enqueue(PredioPrefab2);
                break;
            case 3:
                Predios.Enqueue(PredioPrefab3);
                break;
            case 4:
                Predios.Enqueue(PredioPrefab4);
                break;
            case 5:
                Predios.Enqueue(PredioPrefab5);
                break;
            case 6:
                Predios.Enqueue(PredioPrefab6);
                break;
            case 7:
                Predios.Enqueue(PredioPrefab7);
                break;
        }
    }
}
