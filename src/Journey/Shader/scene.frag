#version 430 core
#define MAX_LIGHTS 8

in vec3 worldPosition;
in vec3 worldNormal;
in vec2 texCoord;

layout(location = 4) uniform sampler2D diffuseTexture;
layout(location = 5) uniform bool textureOnly;
layout(location = 7) uniform int lightCount;
layout(location = 8) uniform vec3 lightPositions[MAX_LIGHTS];
layout(location = 16) uniform vec3 lightColors[MAX_LIGHTS];
layout(location = 24) uniform vec3 lightAttenuations[MAX_LIGHTS];

out vec4 fragColor;

void main()
{
    vec4 color = texture(diffuseTexture, texCoord);
    if (textureOnly)
    {
        fragColor = color;
        return;
    }
    vec3 n = normalize(worldNormal);
    vec3 light = vec3(0.0);
    for (int i = 0; i < lightCount; i++)
    {
        vec3 toLight = lightPositions[i] - worldPosition;
        float d = length(toLight);
        vec3 a = lightAttenuations[i];
        light += lightColors[i] * max(dot(n, toLight / d), 0.0) / max(a.x + a.y * d + a.z * d * d, 0.0001);
    }
    fragColor = vec4(color.rgb * light, color.a);
}
