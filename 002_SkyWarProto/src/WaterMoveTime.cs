/*
 * Each frame sends the fractional part of Time.time × waterMoveSpeed to the shader's _MoveTime, so
 * the value climbs from 0 toward 1 and wraps. For example, at 50 s and 0.03 the product is 1.5,
 * which becomes 0.5.
 */
using UnityEngine;

public class WaterMoveTime : MonoBehaviour
{

	Material material;

	//调整该数值控制水面移动速度
	public float waterMoveSpeed=0.03f;

	void  Start (){
		MeshRenderer meshRenderer = this.GetComponent<MeshRenderer>();
		this.material=meshRenderer.material;
	}
	
	void  Update ()
	{
		//实现Shader属性循环赋值  
		if(material!=null){
			float timeTemp =Time.time * waterMoveSpeed;
			float intTemp =Mathf.Floor(timeTemp);
			float valueTemp=timeTemp-intTemp;
			material.SetFloat("_MoveTime",valueTemp);
		}

	}

}
