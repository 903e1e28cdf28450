/*
 * Gives every instance of this text mesh sorting order 20 on Awake.
 */
using UnityEngine;
using DG.Tweening;

public class TextMeshCustom : tk2dTextMesh {

	void Awake () {
        SortingOrder = 20;
    }  
}
