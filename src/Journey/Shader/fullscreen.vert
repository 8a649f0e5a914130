#version 430 core

layout(location = 0) in vec2 position;
layout(location = 1) in vec2 uv;

layout(location = 1) uniform mat4 model;
layout(location = 3) uniform float heightcrop;

out vec2 texCoord;

void main()
{
    // The quad keeps its bottom edge and shows the middle band of the texture, heightcrop high.
    gl_Position = model * vec4(position.x, (position.y + 1.0) * heightcrop - 1.0, 0.0, 1.0);
    texCoord = vec2(uv.x, 0.5 + (uv.y - 0.5) * heightcrop);
}
