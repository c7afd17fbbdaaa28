using UnityEngine;
using System.Collections.Generic;

public class objeileri : MonoBehaviour {

	public GameObject kopyalancak;
	public GameObject[] cevreobjeleri;
	public GameObject[] dusmanlar;
	public Transform takipedilcek;
	public int olusturulcak;

	
	private	float objeboy;
	private 	Transform[] objeler;
	
	public int	sira;
	
	List<Transform> cikanlar = new List<Transform>();
	
	
	// Use this for initialization
	void Start () {
		objeboy = kopyalancak.collider.bounds.size.x;
		
		objeler = new Transform[olusturulcak];
		
		for(int a = 0; a < olusturulcak;a++)
		{
			//objeyi yarat 
			GameObject obje = (GameObject)Instantiate(kopyalancak);
			//bunu objeylerde al 
			objeler[a] = obje.transform;
			
			obje.transform.parent = transform;
			
			Vector3 pos = obje.transform.position;
			pos.x = objeboy * a;
			obje.transform.position = pos;
			
			obje.GetComponent<isiklar>().setactive(a == 1);
		}
	}
	
	int getInBounds(int val, object[] array)
	{
		if(val < 0)
			return array.Length+val;
		if (val >= array.Length)
			return 0;
		
		return val;
	}
	
	int getInBounds(int val)
	{
		if(val < 0)
			return objeler.Length-1;
		if (val >= objeler.Length)
			return 0;
		
		return val;
	}
	
	// Update is called once per frame
	void Update () {
		
		//takıp edilen ile arasındaki mesafeyi bilelim 
		
		if(objeler[sira].position.x-takipedilcek.position.x < -objeboy*2)
		{
			Vector3 pos = objeler[sira].position;
			pos.x = objeler[getInBounds(sira-1,objeler)].position.x+objeboy;
			objeler[sira].position = pos;
			
			objeler[getInBounds(sira+1)].GetComponent<isiklar>().setactive(false);
			
			sira = getInBounds(sira+1,objeler);//sırayı 1 arttırdık 
			
			//şimdi ikinci objeyi aktif yapalım ki animasyonuna başlasın 
			
			
			objeler[getInBounds(sira+1)].GetComponent<isiklar>().setactive(true);
			
			//biraz random olayı olcak ve aracın tam önüne düşmanı otomobil atmıcağım 
			
			if(Random.Range(0,100) > 45)
			{
				//rasgele posdan yarat 
				pos.z = Random.Range(-3.2f,3.5f);
				
				// allright now we need to spawn an enemy for intruding :)
				
				GameObject car = (GameObject)Instantiate(dusmanlar[Random.Range(0,dusmanlar.Length)],pos,Quaternion.Euler(0,-90,0));
				car.SendMessage("gas",1);
				
				car.AddComponent<gecincesil>().target = takipedilcek;
			}
			
		}
		else if(objeler[sira].position.x-takipedilcek.position.x > objeboy*2) //takip edileni geçersek bunu yaptıralım 
		{
			Vector3 pos = objeler[getInBounds(sira-1,objeler)].position;
			pos.x = objeler[sira].position.x-objeboy;
			objeler[getInBounds(sira-1,objeler)].position = pos;
			
			//bunun aktifini kapatalım 
			
			objeler[getInBounds(sira-1-1,objeler)].GetComponent<isiklar>().setactive(false);
			
			//sırayıda geri alalım 
			sira = getInBounds(sira-1,objeler);
			
			//peki aktifliği eklenen objeye verelim 
			
			objeler[getInBounds(sira-1)].GetComponent<isiklar>().setactive(true);
		}
	}
}
