/*
 * Plain serializable data types for score JSON; SerializableHighScore wraps a list of Entry
 * values, each a player name and a time.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Entry
{
    public string player;
    public float time;
}

[Serializable]
public class JsonTestClass
{
    public string player;
    public int score;
}

public class Metadata
{
}

[Serializable]
public class Record
{
}

[Serializable]
public class SerializableHighScore
{
    public List<Entry> entries = new List<Entry>();
}

[Serializable]
public class SerializableFetchedHighScore
{
    public Record @record;
}
