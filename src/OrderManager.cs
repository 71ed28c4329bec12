/*
 * Sets the sprite's sortingOrder from its height so lower objects draw in front. Setting continous
 * repeats this every frame.
 */
using UnityEngine;

public class OrderManager : MonoBehaviour
{
    private SpriteRenderer order;
    public int multiplier = 20;
    public int offset;
    public bool continous;

    void Awake()
    {
        order = GetComponent<SpriteRenderer>();
    }
    private void Start()
    {
        // A y of 1.5 with multiplier 20 gives -30 plus offset. The int cast truncates toward zero.
        order.sortingOrder = ((int)(-transform.position.y * multiplier)) + offset;
    }
    private void Update()
    {
        if(continous)order.sortingOrder = ((int)(-transform.position.y * multiplier)) + offset;
    }
}
