// Stand-in for the sound card's mixer: a session whose lines are found by name. A line's fader control
// has the line as its Parent, and the line's ControlVolume keeps the volume of each channel and writes
// each change as one line to standard error.
using System;
using System.Collections.Generic;

namespace Mixer
{
	public class MixerSession
	{
		private readonly Dictionary<string, MixerLine> lines = new Dictionary<string, MixerLine>();

		public MixerControl Fader(string name)
		{
			MixerLine line;
			if (!lines.TryGetValue(name, out line))
			{
				line = lines[name] = new MixerLine(name);
			}
			return line.ControlVolume;
		}
	}

	public class MixerLine
	{
		public readonly string Name;
		public readonly MixerControl ControlVolume;

		public MixerLine(string name)
		{
			Name = name;
			ControlVolume = new MixerControl(this);
		}
	}

	public class MixerControl
	{
		public readonly MixerLine Parent;
		public readonly int Channels = 2;
		public readonly int[] Values = new int[2];

		public MixerControl(MixerLine parent)
		{
			Parent = parent;
		}

		public void set_Volume(int channel, int value)
		{
			Values[channel] = value;
			Console.Error.WriteLine("Mixer: " + Parent.Name + " channel " + channel + " volume " + value);
		}
	}
}
