/*
 * Spawns short-lived visual effects for a card battle: flying stat, point, coin and gem icons, zzz
 * icons, bubble bursts, freeze overlays, flames and hit flashes. Most methods are coroutines the
 * caller must start. Each checks single letters in a code string, for example "HA". For every
 * letter found it instantiates an icon prefab under this manager, sets that icon's Effect_Plus
 * target and runs the icon's movement coroutine on this manager. Upward variants fly from a given
 * point to a named scene counter, and downward ones fly from the counter to a given point.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

public class SFX_Manager : MonoBehaviour
{
    /// <summary>
    /// Overwritten by every flash step right before it is used, so overlapping flashes on different
    /// characters each reach their own renderer.
    /// </summary>
    private MeshRenderer meshRenderer;
    public GameObject flames01;
    public GameObject freezeCardEffect;
    public GameObject ash01;
    public GameObject dust01;
    public GameObject vampireBite;
    public GameObject bubbleBoom;
    public GameObject sorcSkillButton;
    public GameObject zzzIco;
    public GameObject healthIco;
    public GameObject attackIco;
    public GameObject deffenseIco;
    public GameObject redTPIco;
    public GameObject greenTPIco;
    public GameObject blueTPIco;
    public GameObject yellowTPIco;
    public GameObject coinIco;
    public GameObject gemIco;

    /// <summary>
    /// Not a coroutine: the burst is placed at where's position without a parent, so it does not
    /// follow the target afterwards, and the sound plays at once.
    /// </summary>
    public void BubleBoom(Transform where)
    {
        GameObject bubleEx = Instantiate(bubbleBoom);
        bubleEx.transform.position = where.position;
        SoundsFX.Instance.Play("plesk01");
    }
    public void FreezeCardEffect(GameObject gObject)
    {
        // Parented to the card so the overlay moves with it and is destroyed along with it.
        Instantiate(freezeCardEffect, gObject.transform);
    }

    /// <summary>
    /// Letters are tested with Contains, so their order in the string is ignored and icons always
    /// launch as health, attack, defence. The waits run whether or not a letter is present, so a
    /// lone "D" starts 0.15+0.25+0.25 = 0.65 s after the call. Target points are read once, at
    /// spawn time.
    /// </summary>
    public IEnumerator HADeffects(string what, GameObject where, int howmuch, Vector3 from)
    {
        yield return new WaitForSeconds(0.15f);
        if (what.Contains("H"))
        {
            GameObject signal = Instantiate(healthIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            // Health aims half a unit above the target's centre, attack at the centre and defence
            // half a unit below, so the three icons land apart.
            wherePos.y += 0.5f;


            // The icon's coroutine runs on this manager, so it stops if this manager is disabled
            // or destroyed.
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }
        yield return new WaitForSeconds(0.25f);
        if (what.Contains("A"))
        {
            GameObject signal = Instantiate(attackIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;

            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }
        yield return new WaitForSeconds(0.25f);
        if (what.Contains("D"))
        {
            GameObject signal = Instantiate(deffenseIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            wherePos.y -= 0.5f;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }
        yield return null;
    }

    /// <summary>
    /// Red, green, blue and yellow points use R, G, B and Y. Each target is looked up by name when
    /// its letter is handled, so that counter must be active in the scene, since GameObject.Find
    /// skips inactive objects. There is no wait between blue and yellow, so they leave together.
    /// </summary>
    public IEnumerator TPupEffects(string what, int howmuch, Vector3 from)
    {
        GameObject where = GameObject.Find("RedTPIco");
        yield return new WaitForSeconds(0.15f);
        if (what.Contains("R"))
        {
            where = GameObject.Find("RedTPIco");
            GameObject signal = Instantiate(redTPIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }
        yield return new WaitForSeconds(0.25f);

        if (what.Contains("G"))
        {
            where = GameObject.Find("GreenTPIco");
            GameObject signal = Instantiate(greenTPIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }
        yield return new WaitForSeconds(0.25f);

        if (what.Contains("B"))
        {
            where = GameObject.Find("BlueTPIco");
            GameObject signal = Instantiate(blueTPIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }

        if (what.Contains("Y"))
        {
            where = GameObject.Find("YellowTPIco");
            GameObject signal = Instantiate(yellowTPIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }

        yield return null;
    }
    /// <summary>
    /// Mirror of TPupEffects: icons start at the named counters and travel to the given world
    /// point, running EffectMinus instead of EffectPlus.
    /// </summary>
    public IEnumerator TPdownEffects(string what, int howmuch, Vector3 where)
    {
        GameObject from = GameObject.Find("RedTPIco");
        yield return new WaitForSeconds(0.15f);
        if (what.Contains("R"))
        {
            from = GameObject.Find("RedTPIco");
            GameObject signal = Instantiate(redTPIco, transform);
            signal.transform.position = from.transform.position;
            var wherePos = where;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectMinus(howmuch));
        }
        yield return new WaitForSeconds(0.25f);

        if (what.Contains("G"))
        {
            from = GameObject.Find("GreenTPIco");
            GameObject signal = Instantiate(greenTPIco, transform);
            signal.transform.position = from.transform.position;
            var wherePos = where;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectMinus(howmuch));
        }
        yield return new WaitForSeconds(0.25f);

        if (what.Contains("B"))
        {
            from = GameObject.Find("BlueTPIco");
            GameObject signal = Instantiate(blueTPIco, transform);
            signal.transform.position = from.transform.position;
            var wherePos = where;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectMinus(howmuch));
        }

        if (what.Contains("Y"))
        {
            from = GameObject.Find("YellowTPIco");
            GameObject signal = Instantiate(yellowTPIco, transform);
            signal.transform.position = from.transform.position;
            var wherePos = where;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectMinus(howmuch));
        }

        yield return null;
    }

    /// <summary>
    /// Coins use C and gems use E here, while CGdownEffects uses G for gems, so callers need
    /// different letters for the two directions.
    /// </summary>
    public IEnumerator CGupEffects(string what, int howmuch, Vector3 from)
    {
        GameObject where = GameObject.Find("CoinIco");
        yield return new WaitForSeconds(0.15f);
        if (what.Contains("C"))
        {
            where = GameObject.Find("CoinIco");
            GameObject signal = Instantiate(coinIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }
        yield return new WaitForSeconds(0.25f);

        if (what.Contains("E"))
        {
            where = GameObject.Find("GemsIco");
            GameObject signal = Instantiate(gemIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }

        // This last wait spawns nothing; it only delays the end of the coroutine for a caller that
        // yields on it.
        yield return new WaitForSeconds(0.25f);

        yield return null;
    }
    public IEnumerator CGdownEffects(string what, int howmuch, Vector3 where)
    {
        GameObject from = GameObject.Find("CoinIco");
        yield return new WaitForSeconds(0.15f);
        if (what.Contains("C"))
        {
            from = GameObject.Find("CoinIco");
            GameObject signal = Instantiate(coinIco, transform);
            signal.transform.position = from.transform.position;
            var wherePos = where;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectMinus(howmuch));
        }
        yield return new WaitForSeconds(0.25f);

        if (what.Contains("G"))
        {
            from = GameObject.Find("GemsIco");
            GameObject signal = Instantiate(gemIco, transform);
            signal.transform.position = from.transform.position;
            var wherePos = where;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectMinus(howmuch));
        }

        yield return null;
    }

    /// <summary>
    /// Only Z is recognised: it sends three zzz icons to half a unit above the target, the first
    /// alone and the other two together 0.25 s later, with no initial delay.
    /// </summary>
    public IEnumerator OtherEffects(string what, GameObject where, int howmuch, Vector3 from)
    {
        if (what.Contains("Z"))
        {
            GameObject signal = Instantiate(zzzIco, transform);
            signal.transform.position = from;
            var wherePos = where.transform.position;
            wherePos.y += 0.5f;

            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectPlus(howmuch));
            yield return new WaitForSeconds(0.25f);

            GameObject signal2 = Instantiate(zzzIco, transform);
            signal2.transform.position = from;
            wherePos = where.transform.position;

            wherePos.y += 0.5f;

            signal2.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal2.GetComponent<Effect_Plus>().EffectPlus(howmuch));

            GameObject signal3 = Instantiate(zzzIco, transform);
            signal3.transform.position = from;
            wherePos = where.transform.position;
            wherePos.y += 0.5f;

            signal3.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal3.GetComponent<Effect_Plus>().EffectPlus(howmuch));
        }
        yield return null;
    }
    /// <summary>
    /// Spawns three flame copies parented to where, each pushed to a random spot around it with z
    /// forced to 0, sometimes flipped and slightly tilted, and scaled 2 to 3 times. Start times are
    /// staggered: 0 to 0.2 s, then one frame plus 0.1 to 0.2 s.
    /// </summary>
    public IEnumerator Flames(Transform where)
    {
        var whereRnd = where.transform.position;
        var rotationRnd = where.transform.rotation;
        // Instantiating with a parent keeps the flame attached; the world position set below
        // replaces the parent's origin.
        var flame1 = Instantiate(flames01, where);
        // Offsets: x within 0.3 either side, y from 0.6 below to 0.3 above, so flames spread
        // further downward.
        whereRnd.x += Random.Range(-0.3f, 0.3f);  //  Random position
        whereRnd.y += Random.Range(-0.6f, 0.3f);
        whereRnd.z = 0f;
        // Integer Random.Range excludes its upper bound, giving 0, 1 or 2, so one spawn in three
        // takes this branch; rotationRnd is a Quaternion, so these lines edit its raw y and z
        // components.
        if (Random.Range(0, 3) == 1) { rotationRnd.y = 180f; }			//  Rotate 180
        rotationRnd.z += Random.Range(-0.25f, 0.25f);                   //  Random Angle
        flame1.transform.position = whereRnd;
        flame1.transform.rotation = rotationRnd;
        // Multiplies the prefab's own local scale, so a scale of 1 becomes between 2 and 3.
        flame1.transform.localScale = flame1.transform.localScale * Random.Range(2f, 3f);

        yield return new WaitForSeconds(Random.Range(0f, 0.2f));
        whereRnd = where.transform.position;
        rotationRnd = where.transform.rotation;
        var flame2 = Instantiate(flames01, where);
        whereRnd.x += Random.Range(-0.3f, 0.3f);  //  Random position			
        whereRnd.y += Random.Range(-0.6f, 0.3f);
        whereRnd.z = 0f;
        if (Random.Range(0, 3) == 1) { rotationRnd.y = 180f; }			//  Rotate 180
        rotationRnd.z += Random.Range(-0.25f, 0.25f);                   //  Random Angle
        flame2.transform.position = whereRnd;
        flame2.transform.rotation = rotationRnd;
        flame2.transform.localScale = flame2.transform.localScale * Random.Range(2f, 3f);

        yield return null;

        yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
        whereRnd = where.transform.position;
        rotationRnd = where.transform.rotation;
        var flame3 = Instantiate(flames01, where);
        whereRnd.x += Random.Range(-0.3f, 0.3f);  //  Random position			
        whereRnd.y += Random.Range(-0.6f, 0.3f);
        whereRnd.z = 0f;
        if (Random.Range(0, 3) == 1) { rotationRnd.y = 180f; }			//  Rotate 180
        rotationRnd.z += Random.Range(-0.25f, 0.25f);                   //  Random Angle
        flame3.transform.position = whereRnd;
        flame3.transform.rotation = rotationRnd;
        flame3.transform.localScale = flame3.transform.localScale * Random.Range(2f, 3f);

        yield return null;
    }

    /// <summary>
    /// Sends howmuch gem icons from the first object tagged boss to the gems counter. Each icon
    /// starts at the boss's y and z with x jittered up to one unit either side. Icons spawn 0 to
    /// 0.2 s apart, so 5 gems take at most about one second to launch.
    /// </summary>
    public IEnumerator BossGemsBonus(int initialAmount, int howmuch)
    {
        Vector3 from = GameObject.FindGameObjectWithTag("boss").transform.position;
        Vector3 where = GameObject.Find("GemsIco").transform.position;

        float xFrom = from.x;

        for (int i = 0; i < howmuch; i++)
        {
            // Jitter is applied to the saved original x each pass, so offsets never accumulate.
            float randomx = xFrom;
            randomx += Random.Range(-1f, 1f);
            from.x = randomx;

            GameObject signal = Instantiate(gemIco, transform);
            signal.transform.position = from;
            var wherePos = where;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectGemsFromEnemy());
            yield return new WaitForSeconds(Random.Range(0f, 0.2f));
        }
        yield return null;
    }

    /// <summary>
    /// Same as BossGemsBonus but starting from the object FindGameObjectWithTag returns for the
    /// minion tag, which is only one even when several minions exist.
    /// </summary>
    public IEnumerator MinionGemsBonus(int initialAmount, int howmuch)
    {
        Vector3 from = GameObject.FindGameObjectWithTag("minion").transform.position;
        Vector3 where = GameObject.Find("GemsIco").transform.position;

        float xFrom = from.x;

        for (int i = 0; i < howmuch; i++)
        {
            float randomx = xFrom;
            randomx += Random.Range(-1f, 1f);
            from.x = randomx;

            GameObject signal = Instantiate(gemIco, transform);
            signal.transform.position = from;
            var wherePos = where;
            signal.GetComponent<Effect_Plus>().where = wherePos;
            StartCoroutine(signal.GetComponent<Effect_Plus>().EffectGemsFromEnemy());
            yield return new WaitForSeconds(Random.Range(0f, 0.2f));
        }
        yield return null;
    }

    /// <summary>
    /// Flashes the object with the given tag: white fill at 0.7 for 0.2 s, then dark red at 0.35
    /// for 0.1 s, then fill alpha 0. Values go through a MaterialPropertyBlock, so only this
    /// renderer changes and the shared material stays untouched.
    /// </summary>
    public IEnumerator FlashRoutine(string tag)
    {
        GameObject character = GameObject.FindGameObjectWithTag(tag);
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        meshRenderer = character.GetComponent<MeshRenderer>();
        int fillAlpha = Shader.PropertyToID("_FillAlpha");
        int fillColor = Shader.PropertyToID("_FillColor");
        block.SetFloat(fillAlpha, 0.7f);
        block.SetColor(fillColor, Color.white);
        // SetPropertyBlock replaces the renderer's whole block, so other per-renderer overrides
        // are cleared by this flash.
        meshRenderer.SetPropertyBlock(block);
        yield return new WaitForSeconds(0.2f);

        // Re-read after the wait because another flash may have pointed the shared field at a
        // different renderer meanwhile.
        meshRenderer = character.GetComponent<MeshRenderer>();
        block.SetFloat(fillAlpha, 0.35f);
        block.SetColor(fillColor, new Color(0.8f, 0, 0));
        meshRenderer.SetPropertyBlock(block);
        yield return new WaitForSeconds(0.1f);

        meshRenderer = character.GetComponent<MeshRenderer>();
        // Only alpha goes back to 0; the dark red colour stays stored in the block.
        block.SetFloat(fillAlpha, 0f);
        meshRenderer.SetPropertyBlock(block);

        yield return null;
    }
    /// <summary>
    /// Same three-step flash as FlashRoutine, applied to a given object rather than one found by
    /// tag, so it can target one of several characters sharing a tag.
    /// </summary>
    public IEnumerator FlashRoutineGO(GameObject gObject)
    {
        GameObject character = gObject;
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        meshRenderer = character.GetComponent<MeshRenderer>();
        int fillAlpha = Shader.PropertyToID("_FillAlpha");
        int fillColor = Shader.PropertyToID("_FillColor");
        block.SetFloat(fillAlpha, 0.7f);
        block.SetColor(fillColor, Color.white);
        meshRenderer.SetPropertyBlock(block);
        yield return new WaitForSeconds(0.2f);

        meshRenderer = character.GetComponent<MeshRenderer>();
        block.SetFloat(fillAlpha, 0.35f);
        block.SetColor(fillColor, new Color(0.8f, 0, 0));
        meshRenderer.SetPropertyBlock(block);
        yield return new WaitForSeconds(0.1f);

        meshRenderer = character.GetComponent<MeshRenderer>();
        block.SetFloat(fillAlpha, 0f);
        meshRenderer.SetPropertyBlock(block);

        yield return null;
    }
}
