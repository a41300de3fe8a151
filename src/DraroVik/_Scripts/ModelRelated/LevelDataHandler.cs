/*
 * Scene holder for the level list read by the controller, plus the grid letters and answer the
 * controller stashes there each round.
 */
using System.Collections.Generic;
using Telvatra.Engine.Core.GameElementRelated;
using DraroVik._Scripts.GameplayRelated;
using Sirenix.OdinInspector;
using UnityEngine;

namespace DraroVik._Scripts.ModelRelated
{
    public class LevelDataHandler : GameElement
    {
        public Levels levels;
        public List<Letter> letters;
        public SaluteData saluteData;
        public string answer;

    }
}
