/// <summary>
/// Lazily created shared object whose init copies the current score and prisoner count from
/// DataGameNinjaKnight.Instance into public fields.
/// </summary>
public class ControllPrisoners
{
    public int OLD_NUMBER_FREE_PRISONERS;
    public float OLDSCORE;
    public ControllPrisoners()
    {

    }

    public void init()
    {
        // Each call to init overwrites both fields with the current values.
        OLDSCORE = DataGameNinjaKnight.Instance.Score;
        OLD_NUMBER_FREE_PRISONERS = DataGameNinjaKnight.Instance.PRISONERS;
    }



    private static ControllPrisoners _instance;
    public static ControllPrisoners Instance
    {
        get
        {

            // Created on first read of Instance; every later read returns that same object.
            if (_instance == null)
            {

                _instance = new ControllPrisoners();

            }
            return _instance;
        }
    }

}
