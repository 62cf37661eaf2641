using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LaunchTests
{
    static string NewDataPath()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Host.Reset(path);
        return path;
    }

    [Fact]
    public void SavedValuesRoundTripAndTheBinderRefusesOtherTypes()
    {
        NewDataPath();
        PPSerialization.Save("ints", new[] { 3, -1 });
        PPSerialization.Save("names", new List<string> { "chicken" });
        Assert.Equal(new[] { 3, -1 }, (int[])PPSerialization.Load("ints"));
        Assert.Equal(new List<string> { "chicken" }, (List<string>)PPSerialization.Load("names"));
        PPSerialization.Save("when", new DateTime(2020, 1, 1));
        Assert.Throws<SerializationException>(() => PPSerialization.Load("when"));
    }
}
