using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Telvatra.Test._Scripts;
using Telvatra.Tools.Reporter;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using ButtonAttribute = Telvatra.Utilities.Scripts.Attributes.ButtonAttribute;
using ExperimentalStreamVideo = DraroVik._Scripts.Experimental.StreamVideo;

namespace GamePlayer
{
    /// <summary>
    /// The jobs outside the game scene: the engine's test scripts as the inspector runs them,
    /// solution(), MultiKeyDictionary, DOSpiral and the experimental StreamVideo.
    /// </summary>
    public partial class Player
    {
        private readonly MultiKeyDictionary<string, string, string> dictionary = new MultiKeyDictionary<string, string, string>();
        private ExperimentalStreamVideo stream;
        private VideoPlayer streamPlayer;

        private bool ExecuteLibraryCommand(string[] words)
        {
            switch (words[0])
            {
                case "script" when words.Length > 1:
                    RunScript(words[1], words.Skip(2).ToArray());
                    return true;
                case "solution":
                    int[] numbers = words.Skip(1).Select(text => int.Parse(text)).ToArray();
                    output.WriteLine("solution: " + Optimised_ArraySearchFunction.solution(numbers));
                    return true;
                case "dict" when words.Length > 2:
                    if (words.Length > 3)
                    {
                        dictionary[words[1]][words[2]] = words[3];
                    }

                    bool found = dictionary.ContainsKey(words[1], words[2]);
                    output.WriteLine($"ContainsKey({words[1]}, {words[2]}): {found}" + (found ? $"; dict[{words[1]}][{words[2]}] = {dictionary[words[1]][words[2]]}" : string.Empty));
                    return true;
                case "spiral" when words.Length > 2:
                    Spiral(words);
                    return true;
                case "stream":
                    Stream(words.Length > 1 ? words[1] : "1");
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the script on a new object, sets its public fields, lets Start run, presses
        /// the [Button] method if one is named, and prints the public fields.
        /// </summary>
        private void RunScript(string name, string[] arguments)
        {
            Type type = typeof(SortTest).Assembly.GetType("Telvatra.Test._Scripts." + name);
            if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                output.WriteLine("scripts: DecimalToBinary ShuffleTest SortTest ReadonlyTest");
                return;
            }

            Component script = new GameObject(name).AddComponent(type);
            foreach (string[] pair in arguments.Where(argument => argument.Contains('=')).Select(argument => argument.Split('=', 2)))
            {
                FieldInfo field = type.GetField(pair[0]) ?? throw new ArgumentException($"{name} has no field {pair[0]}.");
                field.SetValue(script, field.FieldType == typeof(int[])
                    ? pair[1].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(text => int.Parse(text)).ToArray()
                    : Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
            }

            SceneRuntime.Frame();
            MethodInfo button = type.GetMethods().FirstOrDefault(method => method.Name == arguments.LastOrDefault() && method.GetCustomAttribute<ButtonAttribute>() != null);
            button?.Invoke(script, null);
            output.WriteLine(name + ": " + string.Join(" ", type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Select(field => $"{field.Name}={(field.GetValue(script) is int[] array ? string.Join(",", array) : field.GetValue(script))}")));
        }

        /// <summary>
        /// spiral transform|rigidbody DURATION [MODE SPEED FREQUENCY DEPTH SNAPPING], with
        /// DOSpiral's defaults for what is left out; prints the position every 8 frames and at the end.
        /// </summary>
        private void Spiral(string[] words)
        {
            float duration = ParseFloat(words[2]);
            SpiralMode mode = words.Length > 3 ? Enum.Parse<SpiralMode>(words[3], true) : SpiralMode.Expand;
            float speed = words.Length > 4 ? ParseFloat(words[4]) : 1;
            float frequency = words.Length > 5 ? ParseFloat(words[5]) : 10;
            float depth = words.Length > 6 ? ParseFloat(words[6]) : 0;
            bool snapping = words.Length > 7 && bool.Parse(words[7]);
            GameObject target = new GameObject("Spiral");
            Func<Vector3> position;
            if (words[1] == "rigidbody")
            {
                Rigidbody body = target.AddComponent<Rigidbody>();
                body.DOSpiral(duration, null, mode, speed, frequency, depth, snapping);
                position = () => body.position;
            }
            else
            {
                target.transform.DOSpiral(duration, null, mode, speed, frequency, depth, snapping);
                position = () => target.transform.localPosition;
            }

            int frames = (int)Math.Ceiling(duration / SceneRuntime.deltaTime - 0.001);
            for (int frame = 1; frame <= frames; frame++)
            {
                SceneRuntime.Frame();
                if (frame % 8 == 0 || frame == frames)
                {
                    output.WriteLine(FormattableString.Invariant($"t={frame * SceneRuntime.deltaTime:0.##} position {position()}"));
                }
            }
        }

        /// <summary>
        /// stream SECONDS starts the experimental StreamVideo on the levels' clips with that wait
        /// after each clip; stream PlayNextVideo, PauseVideo or Play acts on it.
        /// </summary>
        private void Stream(string argument)
        {
            if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float wait))
            {
                GameObject gameObject = new GameObject("ExperimentalStream");
                gameObject.SetActive(false);
                stream = gameObject.AddComponent<ExperimentalStreamVideo>();
                streamPlayer = gameObject.AddComponent<VideoPlayer>();
                GameScene.SetField(stream, "rawImage", gameObject.AddComponent<RawImage>());
                GameScene.SetField(stream, "videoPlayer", streamPlayer);
                GameScene.SetField(stream, "timeToWaitAfterVideoEnds", wait);
                GameScene.SetField(stream, "clips", Scene.Handler.levels.levels.Select(level => level.clip).ToArray());
                gameObject.SetActive(true);
            }
            else if (stream != null)
            {
                typeof(ExperimentalStreamVideo).GetMethod(argument)?.Invoke(stream, null);
            }

            SceneRuntime.RunSeconds(1);
            DescribeStream();
        }

        private void DescribeStream()
        {
            if (stream != null)
            {
                output.WriteLine($"stream: clip {streamPlayer.clip?.name} {(streamPlayer.isPlaying ? "playing" : "not playing")}");
            }
        }
    }
}
