#version 430 core

in vec2 texCoord;

layout(location = 2) uniform sampler2D screenTexture;

out vec4 fragColor;

void main()
{
    fragColor = texture(screenTexture, texCoord);
}
