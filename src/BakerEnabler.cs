using UnityEngine;

/// <summary>
/// Сложный класс для включения либо отключения окружения:
/// Обычное включения работает по схеме, Включить / Выключить, таким образом отображается всё окружение разом, что порождает лаги
/// Наш компонент работает вот так: 
/// Отключил - предмет стал маленьким
/// Включил - предмет стал большим
/// Таконм образом теперь эволюция происходит вот так:
/// Все предметы Off
/// Потом мы их потихоньку On, это разнос в кадрах одновременности отображения мусора для CPU
/// </summary>
public class BakerEnabler : MonoBehaviour
{
    public Vector3 ScaleOn = Vector3.one;

    public void SwitchOn()
    {
        // Scale is set before activation so the object never shows for a frame at zero or old
        // size.
        transform.localScale = ScaleOn;
        gameObject.SetActive(true);
    }

    public void SwitchOff()
    {
        transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }
}
