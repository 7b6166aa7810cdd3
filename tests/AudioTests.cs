/*
 * Builds a phrase with only an English translation, then checks that English returns its text
 * while French returns an empty string and logs exactly one error naming the missing language.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AudioTests
{
    [Fact]
    public void GetPhraseReturnsTheLanguagesTextOrEmptyWithAnError()
    {
        MultiLingualPhrase phrase = Build.Set(new MultiLingualPhrase(), "translations",
            new[] { new MultiLingualString { language = Language.English, text = "START" } });
        // The log list holds the messages written while the lambda runs, so the assertion below
        // sees only the French lookup's error.
        List<string> log = Game.Log(() =>
        {
            Assert.Equal("START", phrase.GetPhrase(Language.English));
            Assert.Equal("", phrase.GetPhrase(Language.French));
        });
        Assert.Equal(new[] { "Error: You have not implemented the text for French" }, log);
    }
}
