/*
 * EditorStore simulates an IStore. It reports ready only after delay seconds, scheduled through an
 * EventScheduler it adds in Awake, and serves products from its inspector array; Buy on those
 * products does nothing. IOSStore is never ready and returns no products.
 */
using System.Linq;
using UnityEngine;

public class EditorStore : MonoBehaviour, IStore
{
    public EditorStoreProduct[] products;
    public float delay = 1;

    private EventScheduler _scheduler;
    private bool _ready;

    public bool ready
    {
        get { return _ready; }
    }

    public IStoreProduct GetProduct(string id)
    {
        // Returns null until ready, so callers must poll ready before looking products up.
        if (_ready)
        {
            // Returns the first product with a matching id, or null when none matches.
            return products.FirstOrDefault(p => p.id == id);
        }

        return null;
    }

    public void RefreshProducts()
    {
        // Refreshing clears ready and schedules it again, so the store stays unready for another
        // delay.
        _ready = false;
        _scheduler.ScheduleEvent(() => _ready = true, delay);
    }

    private void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }

    private void Start()
    {
        _scheduler.ScheduleEvent(() => _ready = true, delay);
    }
}

public class EditorStoreProduct : IStoreProduct
{
    private string _id;
    private string _title;
    private string _description;
    private string _price;

    public EditorStoreProduct(string id, string title, string description, string price)
    {
        _id = id;
        _title = title;
        _description = description;
        _price = price;
    }

    public string id
    {
        get { return _id; }
    }

    public string title
    {
        get { return _title; }
    }

    public string description
    {
        get { return _description; }
    }

    public string price
    {
        get { return _price; }
    }

    public void Buy()
    {
    }
}

public class IOSStore : MonoBehaviour, IStore
{
    public bool ready
    {
        get { return false; }
    }

    public IStoreProduct GetProduct(string id)
    {
        return null;
    }

    public void RefreshProducts()
    {
    }
}
