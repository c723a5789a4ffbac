/*
 * Holds two localized prompt strings as instance fields, so every new PromptConst fetches both
 * through LanguageManager.GetWord.
 */
using System;
using UnityEngine;
using com.game.module.fight;

namespace com.game.consts
{
    public class PromptConst
    {
        public readonly String BUY_VIGOUR_TIPS = LanguageManager.GetWord("PromptConst_100");

        public readonly String VIGOUR_NOT_ENOUGH = LanguageManager.GetWord("PromptConst_200");
    }
}
