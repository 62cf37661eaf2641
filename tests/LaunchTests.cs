/*
 * Launches the game through Game.Start, checks the values a first start saves and a second start
 * on the same data folder reads back, then round-trips arrays and lists through PPSerialization
 * and expects a DateTime load to throw SerializationException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LaunchTests
{
    [Fact]
    public void FirstStartWritesDefaultsThatTheNextStartReadsBack()
    {
        // The French UI culture is set only around the first start and restored straight after, so
        // other tests keep the system culture.
        CultureInfo system = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        string data = Game.Start();
        CultureInfo.CurrentUICulture = system;
        Assert.Equal("French", UserInformation.language);
        Assert.Equal(0, (int)PPSerialization.Load("worldProgress"));
        Assert.Equal(heartManager.maxHearts, (float)PPSerialization.Load("hearts"));
        Assert.Equal(1, surveyManager.TimesOpened);
        // Zeroing money first means the 250 checked below can only come from the second start
        // reading the saved value.
        UserInformation.money = 0;
        PPSerialization.Save("money", 250);
        // Reusing the same data folder makes this a second launch, so TimesOpened reaches 2.
        Game.Start(data);
        Assert.Equal(250, UserInformation.money);
        Assert.Equal(2, surveyManager.TimesOpened);
        Game.NoExceptions();
    }

    [Fact]
    public void SavedValuesRoundTripAndTheBinderRefusesOtherTypes()
    {
        Game.Start();
        PPSerialization.Save("ints", new[] { 3, -1 });
        PPSerialization.Save("names", new List<string> { "chicken" });
        Assert.Equal(new[] { 3, -1 }, (int[])PPSerialization.Load("ints"));
        Assert.Equal(new List<string> { "chicken" }, (List<string>)PPSerialization.Load("names"));
        PPSerialization.Save("when", new DateTime(2020, 1, 1));
        Assert.Throws<SerializationException>(() => PPSerialization.Load("when"));
    }
}
