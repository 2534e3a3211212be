// Engine rules the jobs rest on: lifecycle order, coroutine waits, Destroy and null, Instantiate copies.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
    class Recorder : MonoBehaviour
    {
        public static List<string> log = new List<string>();
        public Recorder other;
        void Awake() { log.Add("Awake " + name); }
        void Start() { log.Add("Start " + name); }
        void Update() { log.Add("Update " + name); }
        public IEnumerator Wait(float seconds) { yield return new WaitForSeconds(seconds); log.Add("waited " + Time.time.ToString("0.00")); }
    }

    public EngineTests()
    {
        EngineLoop.Reset();
        EngineLoop.FixedStep = 0.1f;
        Recorder.log.Clear();
    }

    [Fact]
    public void SceneObjectsAwakeOnLoadAndStartBeforeTheirFirstUpdate()
    {
        Application.RegisterScene("Probe", () => new GameObject("A").AddComponent<Recorder>());
        Application.LoadLevel("Probe");
        Assert.Equal(new[] { "Awake A" }, Recorder.log);
        EngineLoop.Step();
        new GameObject("B").AddComponent<Recorder>();
        EngineLoop.Step();
        Assert.Equal(new[] { "Awake A", "Start A", "Update A", "Awake B", "Start B", "Update A", "Update B" }, Recorder.log);
    }

    [Fact]
    public void WaitForSecondsResumesOnTheFirstFrameAtOrPastItsTime()
    {
        Recorder r = new GameObject("A").AddComponent<Recorder>();
        EngineLoop.Step();
        r.StartCoroutine(r.Wait(0.25f));
        EngineLoop.Run(0.2f);
        Assert.DoesNotContain(Recorder.log, l => l.StartsWith("waited"));
        EngineLoop.Step();
        Assert.Contains("waited 0.40", Recorder.log);
    }

    [Fact]
    public void DestroyTakesEffectAtTheEndOfTheFrameAndThenEqualsNull()
    {
        GameObject parent = new GameObject("Parent");
        GameObject child = new GameObject("Child");
        child.transform.SetParent(parent.transform);
        Object.Destroy(parent);
        Assert.True(parent != null);
        Assert.NotNull(GameObject.Find("Child"));
        EngineLoop.Step();
        Assert.True(parent == null);
        Assert.True(child == null);
        Assert.False(child);
        Assert.Null(GameObject.Find("Child"));
    }

    [Fact]
    public void InstantiateOfAPrefabBuildsAFreshCloneFromItsBuilder()
    {
        Resources.RegisterPrefab("Prefabs/Probe", () =>
        {
            GameObject go = new GameObject("Probe");
            go.AddComponent<Recorder>();
            new GameObject("Part").transform.SetParent(go.transform);
            return go;
        });
        Object template = Resources.Load("Prefabs/Probe");
        Assert.Null(GameObject.Find("Probe"));
        Assert.Empty(Recorder.log);
        GameObject a = (GameObject)Object.Instantiate(template);
        GameObject b = (GameObject)Object.Instantiate(template);
        Assert.Equal("Probe(Clone)", a.name);
        Assert.Equal(new[] { "Awake Probe(Clone)", "Awake Probe(Clone)" }, Recorder.log);
        a.transform.FindChild("Part").name = "Changed";
        Assert.NotNull(b.transform.FindChild("Part"));
        Assert.NotSame(a.transform.FindChild("Changed"), b.transform.GetChild(0));
    }

    [Fact]
    public void InstantiateOfASceneObjectCopiesFieldsAndRemapsReferencesInsideTheCopy()
    {
        GameObject root = new GameObject("Root");
        Recorder outside = new GameObject("Outside").AddComponent<Recorder>();
        GameObject inner = new GameObject("Inner");
        inner.transform.SetParent(root.transform);
        Recorder r = root.AddComponent<Recorder>();
        r.other = inner.AddComponent<Recorder>();
        inner.GetComponent<Recorder>().other = outside;
        GameObject copy = (GameObject)Object.Instantiate(root);
        Assert.Equal("Root(Clone)", copy.name);
        Recorder innerCopy = copy.transform.FindChild("Inner").GetComponent<Recorder>();
        Assert.Same(innerCopy, copy.GetComponent<Recorder>().other);
        Assert.Same(outside, innerCopy.other);
    }
}
